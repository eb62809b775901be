/*
 * Drives the game's scripts from standard input. Start registers a builder for each scene name and
 * a few assets, loads the menu and runs one frame. Main then hands each typed line to Play, which
 * sets the mouse and keys and advances the engine frame by frame. A builder runs only after the
 * previous scene's root objects are destroyed, so every builder calls Common to remake the camera
 * and loading object. Make, Solid and Body are the shared steps: a named object, then a box
 * collider sized by its scale, then a rigidbody.
 */
using System;
using UnityEngine;

/// <summary>
/// The engine's host part: registers the scenes (built in code, with the objects the scripts look
/// up), loads the menu and turns typed lines into the player's mouse and keys.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Start ();
		string line;
		// Stops when Engine.quit is set or input ends, since ReadLine gives null at the end of the
		// stream.
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Play (line);
		}
	}

	public static void Start ()
	{
		Engine.scenes ["Menu"] = Menu;
		Engine.scenes ["Main"] = LevelSelect;
		// LevelManager loads "Scenel" + level + "s" + subLevel, and level 0 has 30 stages, so this
		// registers Scenel0s0 to Scenel0s29, all built by the same Stage.
		for (int i = 0; i < 30; i++) {
			Engine.scenes ["Scenel0s" + i] = Stage;
		}
		GameObject smoke = new GameObject ("CFX_SmokeExplosionAlt");
		// The component is added before AddAsset takes the object out of Engine.objects, so it
		// runs only on copies made by Instantiate, which join the scene.
		smoke.AddComponent<DestroyParticles> ();
		Engine.AddAsset ("CFX_SmokeExplosionAlt", smoke);
		Engine.AddAsset ("GreenBloodSplatEffect", new GameObject ("GreenBloodSplatEffect"));
		Engine.AddAsset ("START", new Texture2D ());
		Engine.AddAsset ("END", new Texture2D ());
		Application.LoadLevel ("Menu");
		// A level set to load is built at the end of a frame, so this frame builds the menu before
		// any command is read.
		Engine.Frame ();
	}

	/// <summary>One command: click X Y, move X Y, back or wait SECONDS.</summary>
	public static void Play (string line)
	{
		// Runs of spaces count as one separator, and a blank line does nothing.
		string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) {
			return;
		}
		if (word.Length == 3) {
			Input.mousePosition = new Vector3 (float.Parse (word [1]), float.Parse (word [2]), 0);
		}
		if (word [0] == "wait") {
			// Sixty frames per second: wait 0.5 runs 30 frames here plus the closing one below, 31
			// in all.
			for (int i = 0; i < float.Parse (word [1]) * 60; i++) {
				Engine.Frame ();
			}
		} else if (word [0] == "click") {
			// The button is down for exactly one frame and up again in the closing frame below, so
			// the press and the release fall in separate frames.
			Input.mouseHeld = true;
			Engine.Frame ();
			Input.mouseHeld = false;
		} else if (word [0] == "back") {
			Input.keysHeld.Add (KeyCode.Escape);
			Engine.Frame ();
			Input.keysHeld.Clear ();
		} else if (word [0] != "move") {
			Console.WriteLine ("commands: click X Y, move X Y, back, wait SECONDS");
			return;
		}
		Engine.Frame ();
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are an offset from the parent's
	/// position. Size sets the x and y scale, which is also the collider's box: the default 0.6
	/// gives a 0.6 by 0.6 box.
	/// </summary>
	static GameObject Make (string name, float x, float y, float z = 0, float size = 0.6f, Transform parent = null)
	{
		GameObject g = new GameObject (name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3 (x, y, z);
		g.transform.localScale = new Vector3 (size, size, 1);
		return g;
	}

	static GameObject Solid (GameObject g, bool trigger = false)
	{
		g.AddComponent<Collider> ().isTrigger = trigger;
		return g;
	}

	static GameObject Body (GameObject g)
	{
		// Freezing Z makes the physics step zero the z velocity, keeping the body in the z = 0
		// plane.
		g.AddComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionZ;
		return g;
	}

	static GameObject View (string name, float x)
	{
		GameObject g = Make (name, x, 0, -10);
		g.AddComponent<Camera> ();
		return g;
	}

	static void Common ()
	{
		// MainCamera is the tag Unity's Camera.main looks for.
		View ("Main Camera", 0).tag = "MainCamera";
		// Size 0 scales it to nothing; LevelManager scales it to 1 when a stage is chosen.
		Make ("loadingcam", 0, 0, -5, 0);
	}

	static void Menu ()
	{
		Common ();
		string[] buttons = { "play", "rateit", "moregames", "quit" };
		for (int i = 0; i < buttons.Length; i++) {
			// 3 by 1 buttons stepping down from y 1.5: play 1.5, rateit 0, moregames -1.5, quit
			// -3.
			Solid (Make (buttons [i], 0, 1.5f - 1.5f * i)).transform.localScale = new Vector3 (3, 1, 1);
		}
		// At z 2 and 20 by 12, behind the buttons, so a ray from the camera that misses every
		// button still hits this box.
		Solid (Make ("backdrop", 0, 0, 2)).transform.localScale = new Vector3 (20, 12, 1);
		Make ("ad", 0, 0);
		Make ("bg", 0, 0);
		new GameObject ("menu").AddComponent<Menu> ();
	}

	static void LevelSelect ()
	{
		Common ();
		for (int i = 0; i < 30; i++) {
			// A 6-column grid 2 apart, with rows 1.5 apart from y 3: stage 7 sits at (-3, 1.5) and
			// stage 29 at (5, -3). Names l0s0 to l0s29 match what LevelManager tests for level 0.
			Solid (Make ("l0s" + i, -5 + 2 * (i % 6), 3 - 1.5f * (i / 6), 0, 1));
		}
		new GameObject ("levels").AddComponent<LevelManager> ();
	}

	static GameObject Enemy (float x, float y)
	{
		GameObject ppl = Solid (Make ("ppl", x, y), true);
		ppl.transform.localScale = new Vector3 (0.6f, 1.2f, 1);
		ppl.AddComponent<trig2> ();
		string[] limbs = { "head", "lefthand", "righthand", "leftleg", "rightleg" };
		// x, y pairs, one per limb, as offsets from the body: head (0, 0.45), lefthand (-0.2,
		// 0.1), rightleg (0.15, -0.4).
		float[] at = { 0, 0.45f, -0.2f, 0.1f, 0.2f, 0.1f, -0.15f, -0.4f, 0.15f, -0.4f };
		for (int i = 0; i < limbs.Length; i++) {
			Solid (Make (limbs [i], at [2 * i], at [2 * i + 1], 0, 0.2f, ppl.transform), true);
		}
		return ppl;
	}

	/// <summary>One layout for every stage: the launcher at the bottom left and one of each piece
	/// where a straight shot from it reaches.</summary>
	static void Stage ()
	{
		Common ();
		GameObject cam = GameObject.Find ("Main Camera");
		cam.AddComponent<SoundScript> ();
		foreach (string clip in new[] { "blastsound", "bulletkill", "arrow", "drumsound", "shoot", "wallbounce", "noshoot" }) {
			// One AudioSource per clip name; the camera's audio property returns only the first,
			// blastsound.
			cam.AddComponent<AudioSource> ().clip = new AudioClip { name = clip };
		}
		Make ("Kills", -6, 4.5f, -5).AddComponent<TextMesh> ();
		Make ("Bullets", -3.5f, 4.5f, -5).AddComponent<TextMesh> ();
		Solid (Make ("restart", 7.6f, 4.5f, -5));
		Solid (Make ("musicbg", 6.4f, 4.5f, -5));

		GameObject reportcam = View ("reportcam", 100);
		reportcam.transform.localScale = Vector3.zero;
		// Children are placed by offset only, so rchild is at (100, 6, 0) and r_home at (98, 6, 0)
		// despite the zero scale above.
		Transform rchild = Make ("rchild", 0, 6, 10, 1, reportcam.transform).transform;
		Make ("r_report_status", 0, 1.5f, 0, 1, rchild).AddComponent<TextMesh> ();
		Solid (Make ("r_home", -2, 0, 0, 1, rchild));
		Solid (Make ("r_restart", 0, 0, 0, 1, rchild));
		Solid (Make ("r_next", 2, 0, 0, 1, rchild)).AddComponent<RotateButton> ();
		GameObject lamp = Make ("light", 0, 3, 0, 1, rchild);
		// The unqualified Light below names the global type, which takes precedence over the
		// imported UnityEngine one.
		lamp.AddComponent<UnityEngine.Light> ();
		lamp.AddComponent<Light> ();

		Make ("spherepos", -7.5967f, -3.512202f);
		foreach (string name in new[] { "SphereRef", "Sphere" }) {
			GameObject sphere = Body (Solid (Make (name, 50, 50, 0, 0.4f)));
			sphere.AddComponent<Renderer> ();
			// Both start at (50, 50), outside the walls; only Sphere is moved to spherepos, set to
			// layer 13 and given ball.
			if (name == "Sphere") {
				sphere.transform.position = GameObject.Find ("spherepos").transform.position;
				sphere.layer = 13;
				sphere.AddComponent<ball> ();
			}
		}
		Make ("mypoof", 60, 60);
		for (int i = 0; i < 3; i++) {
			Make ("blood", 70, -10).tag = "blood";
		}
		new GameObject ("controller").AddComponent<MainController> ();

		// x, y, width, height for each wall: x ±9 at 1 by 12 and y ±5.5 at 20 by 1, enclosing -8.5
		// to 8.5 by -5 to 5.
		float[] walls = { -9, 0, 1, 12, 9, 0, 1, 12, 0, 5.5f, 20, 1, 0, -5.5f, 20, 1 };
		for (int i = 0; i < walls.Length; i += 4) {
			GameObject wall = Solid (Make ("wall", walls [i], walls [i + 1]));
			wall.transform.localScale = new Vector3 (walls [i + 2], walls [i + 3], 1);
			wall.AddComponent<coll> ();
		}

		// A lone ppl with trig rather than trig2, and no limbs.
		GameObject enemy = Solid (Make ("ppl", 5.4f, -4.2f), true);
		enemy.transform.localScale = new Vector3 (0.6f, 1.2f, 1);
		enemy.AddComponent<trig> ();
		Enemy (-1.8f, 3.4f);
		// The third enemy also gets two marker objects: one at its own spot and one 2.3 to the
		// right.
		patrol walker = Enemy (5.5f, 4.3f).AddComponent<patrol> ();
		walker.gameObject.AddComponent<Animation> ();
		walker.a = Make ("a", 5.5f, 4.3f).transform;
		walker.b = Make ("b", 7.8f, 4.3f).transform;

		Solid (Make ("Exploder", 3.4f, -2.5f)).AddComponent<Exploder> ();
		GameObject bomb2 = Solid (Make ("Exploder2", -3.7f, 2.3f));
		bomb2.AddComponent<Renderer> ();
		bomb2.AddComponent<Exploder2> ();
		GameObject door = Solid (Make ("door", -7.9f, 4.3f));
		door.transform.localScale = new Vector3 (0.3f, 1.2f, 1);
		Solid (Make ("doorswitch", -3.1f, 0.5f)).AddComponent<DoorActivator> ().Door = door;
		Solid (Make ("bulletpack", -5, 1.9f)).AddComponent<BulletPack> ();
		Solid (Make ("splitter", -5.6f, 2.7f), true).AddComponent<Splitter> ();
		GameObject bow = Solid (Make ("bow_and_arrow", 4.5f, 3.5f));
		bow.AddComponent<BowandArrow> ();
		// Two colliders, a solid one then a trigger; the collider property returns the solid one
		// because GetComponent gives the first.
		GameObject arrow = Body (Solid (Solid (Make ("arrow", 0.15f, 0, 0, 1, bow.transform)), true));
		arrow.transform.localScale = new Vector3 (0.4f, 0.2f, 1);
		arrow.AddComponent<Arrow> ();
		Solid (Make ("concrete", 0.3f, -4.6f)).AddComponent<Concrete> ();
		Body (Solid (Make ("movable", 5.2f, -1.2f)));
		Body (Solid (Make ("drum", 0.1f, -1.3f))).AddComponent<coll> ();
		Body (Solid (Make ("cardboard", 1.7f, 0.25f))).AddComponent<coll> ();
		Solid (Make ("forceopposite", -6.9f, 0.9f)).AddComponent<ForceOpposite> ();

		GameObject hand = Make ("hand", -1, -2);
		Make ("righthand", 0, 0, 0, 1, hand.transform);
		hand.AddComponent<RotateHand> ();
		GameObject hand2 = Make ("hand2", 1, -2);
		Make ("righthand", 0, 0, 0, 1, hand2.transform);
		hand2.AddComponent<RotateHand2> ();
		// Both bullets start at x 40, outside the walls.
		Body (Make ("bullet", 40, 0)).AddComponent<BulletBehaviour> ();
		Body (Make ("bullet2", 40, 5)).AddComponent<BulletBehaviour2> ();
		Make ("looker", 0, 0).AddComponent<NewBehaviourScript> ();
	}
}
