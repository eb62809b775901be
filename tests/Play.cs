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

	/// <summary>A click on the object, seen through the given camera (the main one by default).</summary>
	public static string Click (string name, Camera view = null)
	{
		Vector3 p = (view ?? Camera.main).WorldToScreenPoint (GameObject.Find (name).transform.position);
		return Run ("click " + p.x + " " + p.y);
	}
}
