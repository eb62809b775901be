// Stand-in for the rest of the Unity engine that the scripts call: cameras (orthographic, size 5,
// looking along +z), sound, text, input set by the host, the frame clock, GUI, application,
// resources, logs and PlayerPrefs. What a player would see or hear is printed, one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Component
	{
		/// <summary>
		/// Every camera here is orthographic with half-height 5 and looks along +z, whatever its
		/// settings; Unity uses each camera's own projection and orthographicSize.
		/// </summary>
		const float size = 5;
		public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float k = 2 * size / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y + (p.y - Screen.height / 2f) * k, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float k = Screen.height / (2 * size);
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) * k, Screen.height / 2f + (p.y - c.y) * k, p.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1)); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Light : Component
	{
		public float intensity = 1;
	}

	public class Animation : Component
	{
		public string playing;
		public void Play(string animation) { playing = animation; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}

	public class TextMesh : Component
	{
		string shown;
		public string text
		{
			get { return shown; }
			set { if (value != shown) Console.WriteLine(name + ": " + value); shown = value; }
		}
	}

	public class Texture2D : Object { }

	public enum KeyCode { Escape }

	/// <summary>The host sets mousePosition, mouseHeld and keysHeld before a frame; Down and Up
	/// are the changes since the frame before.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static bool mouseWasHeld;
		static readonly HashSet<KeyCode> keysWereHeld = new HashSet<KeyCode>();

		/// <summary>
		/// Only button 0 ever reads as held in this stub; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseWasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseWasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keysHeld.Contains(key) && !keysWereHeld.Contains(key); }

		internal static void EndFrame()
		{
			mouseWasHeld = mouseHeld;
			keysWereHeld.Clear();
			keysWereHeld.UnionWith(keysHeld);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 s here, so time advances only with Engine.frame; Unity measures each
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 1 / 60f; } }
		public static float realtimeSinceStartup { get { return Engine.frame / 60f; } }
		public static int frameCount { get { return Engine.frame; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 in this stub; Unity gives the real screen size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class GUI
	{
		static HashSet<string> shown = new HashSet<string>(), shownBefore = new HashSet<string>();

		public static void Box(Rect position, string text)
		{
			if (shown.Add(text) && !shownBefore.Contains(text)) Console.WriteLine("box: " + text);
		}
		internal static void EndFrame()
		{
			shownBefore = shown;
			shown = new HashSet<string>();
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.nextLevel = name; }
		public static void Quit() { Console.WriteLine("quit"); Engine.quit = true; }
		public static void OpenURL(string url) { Console.WriteLine("url: " + url); }
	}

	public static class Resources
	{
		public static Object Load(string name) { return Engine.assets.GetValueOrDefault(name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in a plain key=value file; a new path is read afresh.</summary>
	public static class PlayerPrefs
	{
		static string file = "playerprefs.txt";
		static Dictionary<string, int> values;

		public static string path { get { return file; } set { file = value; values = null; } }
		static Dictionary<string, int> Values
		{
			get
			{
				return values ??= File.Exists(file)
					? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>();
			}
		}
		public static int GetInt(string key, int defaultValue = 0) { return Values.GetValueOrDefault(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value)); }
	}
}
