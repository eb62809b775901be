using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>The game as the example host runs it, one session for all tests (engine state is global).</summary>
static class Play
{
	static Play ()
	{
		PlayerPrefs.path = Path.GetTempFileName ();
		Program.Start ();
	}

	/// <summary>Runs the typed lines and returns what was printed.</summary>
	public static string Run (params string[] lines)
	{
		TextWriter before = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			foreach (string line in lines) {
				Program.Play (line);
			}
		} finally {
			Console.SetOut (before);
		}
		return printed.ToString ();
	}

	/// <summary>Loads the scene and runs until its scripts have started.</summary>
	public static string Go (string scene)
	{
		Application.LoadLevel (scene);
		return Run ("wait 0.05");
	}

	public static string Stage (int subLevel)
	{
		GamePlay.level = 0;
		GamePlay.subLevel = subLevel;
		return Go ("Scenel0s" + subLevel);
	}

	/// <summary>Plays the stage to its end with no shots and no ball left and the given kills
	/// still needed.</summary>
	public static string End (int subLevel, int killsneeded, float seconds = 1)
	{
		Stage (subLevel);
		MainController.killsneeded [0, subLevel] = killsneeded;
		MainController.life [0, subLevel] = 0;
		UnityEngine.Object.Destroy (GameObject.Find ("Sphere"));
		return Run ("wait " + seconds);
	}

	public static Camera Panel { get { return GameObject.Find ("reportcam").GetComponent<Camera> (); } }

	/// <summary>A click on the object, seen through the given camera (the main one by default).</summary>
	public static string Click (string name, Camera view = null)
	{
		return Click (GameObject.Find (name).transform.position, view);
	}

	public static string Click (Vector3 at, Camera view = null)
	{
		Vector3 p = (view ?? Camera.main).WorldToScreenPoint (at);
		return Run ("click " + p.x + " " + p.y);
	}

	/// <summary>Waits until the ball at the launcher may fire, fires it at the object and lets
	/// it fly for a while.</summary>
	public static string Shoot (string name, float seconds = 0.5f)
	{
		return Run ("wait 1") + Click (name) + Run ("wait " + seconds);
	}

	/// <summary>A copy of SphereRef under the given name, moving from the point at the velocity.</summary>
	public static GameObject Throw (string name, Vector3 at, Vector3 velocity)
	{
		GameObject g = (GameObject)UnityEngine.Object.Instantiate (GameObject.Find ("SphereRef"), at, Quaternion.identity);
		g.name = name;
		g.rigidbody.velocity = velocity;
		return g;
	}

	/// <summary>The first object in the scene with the script.</summary>
	public static T Find<T> () where T : Component
	{
		return System.Array.Find (GameObject.FindGameObjectsWithTag ("Untagged"), g => g.GetComponent<T> ()).GetComponent<T> ();
	}

	public static int Count (string name)
	{
		int n = 0;
		for (GameObject g; (g = GameObject.Find (name)) != null; n++) {
			g.name = "counted";
		}
		for (GameObject g; (g = GameObject.Find ("counted")) != null;) {
			g.name = name;
		}
		return n;
	}
}
