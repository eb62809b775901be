// Stand-in for the Unity engine: objects, components, transforms, behaviours and the frame loop
// with its scenes. Plain, with only the members the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string ownName;
		public virtual string name { get { return ownName; } set { ownName = value; } }

		static bool Gone(Object o) { return o is null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Gone(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o) { Destroy(o, 0); }
		public static void Destroy(Object o, float seconds) { if (o) Engine.pending.Add((o, Time.realtimeSinceStartup + seconds)); }
		/// <summary>
		/// The argument is cast to GameObject, so a component throws here, unlike Unity, which
		/// clones the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return ((GameObject)original).Copy(null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject g = ((GameObject)original).Copy(null);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}
		public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		public bool activeInHierarchy { get { return active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string type) { return AddComponent(typeof(GameObject).Assembly.GetType("UnityEngine." + type)); }
		Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }

		internal GameObject Copy(Transform parent)
		{
			// The copy keeps the original's name, unlike Unity, which appends (Clone); Find by
			// name can therefore return either one.
			GameObject g = new GameObject(name) { tag = tag, layer = layer, active = active };
			g.components = components.Select(c => c.Copy(g)).ToList();
			Transform t = g.transform;
			t.children = new List<Transform>();
			t.parentTransform = parent;
			if (parent) parent.children.Add(t);
			else t.localPosition = transform.position;
			foreach (Transform child in transform.children) child.gameObject.Copy(t);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Light light { get { return gameObject.light; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public Animation animation { get { return gameObject.animation; } }
		public HingeJoint hingeJoint { get { return gameObject.hingeJoint; } }

		internal Component Copy(GameObject owner)
		{
			// A shallow copy: a field pointing at the original's child still points there, unlike
			// Unity, which redirects such references to the clone's own objects.
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour b) b.started = false;
			if (c is Rigidbody r) r.velocity = r.angularVelocity = Vector3.zero;
			return c;
		}
	}

	/// <summary>World position is the parent's position plus localPosition; parent rotation and
	/// scale are left out, so the rotation is both the local and the world one.</summary>
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 kept = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = kept;
			}
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			if (d.magnitude == 0) return;
			float yaw = MathF.Atan2(d.x, d.z), pitch = MathF.Atan2(-d.y, MathF.Sqrt(d.x * d.x + d.z * d.z));
			rotation = Quaternion.Euler(pitch * 180 / MathF.PI, yaw * 180 / MathF.PI, 0);
		}
		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			string type = routine.GetType().Name;
			Engine.Routine r = new Engine.Routine { owner = this, body = routine, method = type.Substring(1, Math.Max(type.IndexOf('>') - 1, 0)) };
			Engine.routines.Add(r);
			Engine.Advance(r);
		}
		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Engine.Routine r in Engine.routines.Where(r => r.owner == this && r.method == methodName)) r.stopped = true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The host's side: registered scenes and assets, and one frame of the engine at a
	/// time. Start, physics, Update, coroutines, LateUpdate, OnGUI, destroys, then a level load.</summary>
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static bool quit;
		internal static int frame;
		internal static string nextLevel;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object target, float time)> pending = new List<(Object, float)>();
		internal static readonly List<Routine> routines = new List<Routine>();

		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal string method;
			internal float wake;
			internal bool stopped;
		}

		/// <summary>An asset for Resources.Load: a GameObject given here is a prefab, out of the scene.</summary>
		public static void AddAsset(string name, Object asset)
		{
			assets[name] = asset;
			if (asset is GameObject g) objects.Remove(g);
		}

		internal static IEnumerable<T> Live<T>() where T : Component
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		internal static void Send(GameObject g, string message, object argument)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, message, argument);
		}

		static void Call(MonoBehaviour b, string message, object argument = null)
		{
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument }); }
			catch (TargetInvocationException e) { Print(e.InnerException); }
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) if (b.started && !b.destroyed) Call(b, message);
		}

		internal static void Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) r.stopped = true;
				else r.wake = Time.realtimeSinceStartup + (r.body.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
			}
			catch (Exception e) { Print(e); r.stopped = true; }
		}

		/// <summary>A script's exception, as the engine's console shows it: the message and where.</summary>
		static void Print(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim()); }

		public static void Frame()
		{
			frame++;
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) if (!b.started) { b.started = true; Call(b, "Start"); }
			Physics.Step();
			Each("Update");
			foreach (Routine r in routines.ToList())
			{
				// Routines stop only when their owner is destroyed, unlike Unity, which also stops
				// a behaviour's coroutines when its object is deactivated.
				if (r.owner.destroyed || r.owner.gameObject.destroyed) r.stopped = true;
				if (!r.stopped && r.wake <= Time.realtimeSinceStartup + 0.0001f) Advance(r);
			}
			routines.RemoveAll(r => r.stopped);
			Each("LateUpdate");
			Each("OnGUI");
			GUI.EndFrame();
			foreach (var p in pending.ToList()) if (p.time <= Time.realtimeSinceStartup + 0.0001f) { pending.Remove(p); Kill(p.target); }
			Input.EndFrame();
			if (nextLevel != null) Load();
		}

		static void Load()
		{
			string name = nextLevel;
			nextLevel = null;
			if (!scenes.ContainsKey(name)) { Console.WriteLine("error: no scene " + name); return; }
			foreach (GameObject g in objects.Where(g => g.transform.parentTransform == null && !g.kept).ToList()) Kill(g);
			Console.WriteLine("scene: " + name);
			scenes[name]();
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			o.destroyed = true;
			// A Transform is removed like any other component, unlike Unity, which refuses to
			// destroy a Transform and logs an error.
			if (o is Component c) { c.gameObject.components.Remove(c); return; }
			GameObject g = (GameObject)o;
			objects.Remove(g);
			foreach (Component part in g.components) part.destroyed = true;
			if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
			foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
		}
	}
}
