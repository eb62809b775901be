/*
 * Runs one stage: Start reloads the per-stage tables and finds the HUD and report objects by name,
 * and Update refreshes the Kills and Bullets text, starts the out-of-balls ending and handles
 * clicks and Escape. Other scripts change the static counters and state; OnGUI turns state 2 or 3
 * into a report, and ReportCamDown slides it in before calling endLevel.
 */
using UnityEngine;
using System.Collections;

	public class MainController : MonoBehaviour {

	/// <summary>
	/// level and sublevel index every [level, sublevel] table; each table has one row, so only
	/// level 0 is in range, and sublevel runs 0 to 29.
	/// </summary>
	public static int level = 0;
	public static int sublevel = 0;
	public static int kills = 0;
	static public int tbc1 = 0;
	static public int tbc2 = 0;
	static public int fc = 0;
	public static GameObject blood;
	public  static GameObject bombparticle;
	public static GameObject restart;
	public static GameObject[] blood2;

	bool isEnded=false;
	static public GameObject reportcam;
	public static GameObject r_next;
	public static GameObject r_restart;
	public static GameObject r_home,rchild,musicbg;
	Texture2D menu_start, menu_end;
	TextMesh killstext ,bulletstext,r_report_status;
	static public GameObject loadingcam;

	public static Ray r;
	public static RaycastHit hitinfo;



	//Scene Level Constants
	static public int[,]  killsneeded = new int[,]{ 
													{2,3,3,4,2,10,3,3,6,4,8,16,3,4,8,2,4,17,8,4,3,7,13,5,4,7,9,4,3,1}
													};
	/// <summary>
	/// Start replaces all three tables, so these values hold only until a MainController starts;
	/// this life row has 12 entries and the one set in Start has 30.
	/// </summary>
	static public int[,] life = new int[,]{
											{6,6,6,5,5,4,7,5,4,3,4,5}
											};
	static public int[,] enemycount = new int[,]{ 
													{2,3,3,4,2,10,3,3,6,4,8,16,3,4,8,2,4,17,8,4,3,7,13,5,4,7,9,4,3,1}
													};

	/// <summary>
	/// 0 at stage start, 1 while playing, 2 after failure and 3 after completion; OnGUI sets it
	/// back to 1 once a report is shown.
	/// </summary>
	public static int state = 0;
	/// <summary>
	/// Cleared once Endbynolife has set the result, so Update stops starting that coroutine.
	/// </summary>
	public static bool game_end_check = true;


	//Use this for initialization
	void Start ()
	{
			isEnded = false;
		Menu.bg.transform.position = Camera.main.transform.position;

		killsneeded = new int[,]{ 
													{2,3,3,4,2,10,3,3,6,4,8,16,3,4,8,2,4,17,8,4,3,7,13,5,4,7,3,4,3,1}
													};
		life = new int[,]{
											{6,4,4,4,4,8,7,3,3,3,5,6,6,5,5,4,6,6,6,6,6,4,8,4,6,5,4,5,3,3}
											};
		enemycount = new int[,]{ 
													{2,3,3,4,2,10,3,3,6,4,8,16,3,4,8,2,4,17,8,4,3,7,13,5,4,7,3,4,3,1}
													};
		    game_end_check = true;
			loadingcam = GameObject.Find ("loadingcam");
			reportcam = GameObject.Find ("reportcam");
			r_home = GameObject.Find ("r_home");
			r_restart = GameObject.Find ("r_restart");
			r_next = GameObject.Find ("r_next");
			rchild = GameObject.Find ("rchild");
			restart = GameObject.Find ("restart");
			musicbg = GameObject.Find ("musicbg");
			bouncespeed = 0.1f;
		
			killstext = GameObject.Find ("Kills").GetComponent<TextMesh > ();
			bulletstext = GameObject.Find ("Bullets").GetComponent<TextMesh > ();
			r_report_status = GameObject.Find("r_report_status").GetComponent<TextMesh > ();
			menu_start = (Texture2D)Resources.Load ("START");
			menu_end = (Texture2D)Resources.Load ("END");
		state = 0;
		kills = 0;

		level = GamePlay.level;
		sublevel = GamePlay.subLevel;
		blood2 = GameObject.FindGameObjectsWithTag ("blood");
		for (int i = 0; i < blood2.Length; i++) {
						blood2 [i].SetActive (false);
				}
		bombparticle =  (GameObject)Resources.Load ("CFX_SmokeExplosionAlt");
		blood = (GameObject)Resources.Load ("GreenBloodSplatEffect");
		if (Menu.isbgmusic) {
				}
		
	}


	//Update is called once per frame
	void Update ()
	{
		killstext.text = "Kills "+kills;
		bulletstext.text = "Bullets "+life [GamePlay.level, GamePlay.subLevel]; 
		if (game_end_check == true) {
						// The stage ends for lack of balls only when life is 0 and no object named
						// Sphere is left, which is why spawned balls keep that name.
						if (life [level, sublevel] == 0 && GameObject.Find ("Sphere") == null) {
								StartCoroutine (Endbynolife ());
						}
				}
		r = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Input.GetMouseButtonDown (0) && Physics.Raycast (r, out hitinfo)) {
			// Restart saves progress, shows the loading camera by scaling it to 1 and reloads the
			// scene, e.g. Scenel0s4 for sublevel 4.
			if (hitinfo.collider.gameObject == restart) {
				GamePlay.SaveLevels ();
				loadingcam.transform.localScale = new Vector3 (1, 1, 1);
				Application.LoadLevel ("Scenel" + GamePlay.level + "s" + GamePlay.subLevel);
			}
		}
		// A report camera scaled to zero means no report is showing.
		if (reportcam.transform.localScale != Vector3.zero) {
						ReportCamfunc ();		
				}
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(Menu.isInternet)
			{
				try{
					AdunionIns.Instance.ShowFullScreenAdCs("gamepause");
				}
				catch(System.Exception) {
					Menu.isInternet=false;
				}		
			}
			// A press while the hint is up leaves the stage; any press restarts the 2 second window.
			if(showback) Application.LoadLevel("Main");
			StopCoroutine("BackTimer");
			showback=true;
			StartCoroutine("BackTimer");
		}
	}
	/// <summary>
	/// Set for 2 seconds by BackTimer after an Escape press; while it is true, OnGUI shows the exit
	/// hint.
	/// </summary>
	private bool showback=false;
	void OnGUI ()
	{
		if(showback)
		{
			GUI.Box (new Rect (
				Screen.width / 10
				, Screen.height-Screen.height / 10
				         , Screen.width-Screen.width / 5
				         , Screen.width / 10)
			         , "press back button again to exit");
		}


		// isEnded lets each result report show only once per stage.
		if (state == 0) {
						state = 1;
				} else if (state == 2 && isEnded == false ) {
			reportcam.transform.localScale = new Vector3 (1, 1, 1);
						
			r_report_status.text = "LEVEL FAILED";
			Debug.Log("failed");
						StartCoroutine (ReportCamDown ());
						// On failure Next is hidden when the following sublevel is not yet
						// unlocked, e.g. sublevel 4 with 5 unlocked gives 5 >= 5.
						if (sublevel + 1 == LevelManager.subLevelsUnlocked [level] || sublevel + 1 >= LevelManager.subLevelsUnlocked [level]) {
								r_next.SetActive (false);
						}
						state = 1;
			isEnded=true;
				} else if (state == 3 && isEnded == false ) {
			reportcam.transform.localScale = new Vector3 (1, 1, 1);
			if(GamePlay.subLevel==29)
			{
				r_report_status.text = "GAME COMPLETED\n Please try our other games";
			}
			else{
				r_report_status.text = "LEVEL COMPLETED";
			}


						StartCoroutine (ReportCamDown ());
						// On completion Next is hidden only at the last sublevel, as given by
						// LevelManager.maxSubLevels.
						if (sublevel + 1 == LevelManager.maxSubLevels [level] || sublevel + 1 >= LevelManager.maxSubLevels [level]) {
								r_next.SetActive (false);
							
						}
						state = 1;
			isEnded=true;
				}

	}

	//Function for report camera button clicks
	void ReportCamfunc ()
	{
		r = reportcam.camera.ScreenPointToRay (Input.mousePosition);
		if (Input.GetMouseButtonDown (0) && Physics.Raycast (r, out hitinfo)) {
						if (hitinfo.collider.gameObject == r_home) {
								// The status text doubles as the result: a Home click after a win
								// unlocks the next sublevel, except after sublevel 29.
								if (r_report_status.text != "LEVEL FAILED") {
										if(GamePlay.subLevel !=29)
										{
											GamePlay.UnlockNextLevel ();
										}
								}
								loadingcam.transform.localScale = new Vector3 (1, 1, 1);
								Application.LoadLevel ("Main");
						}
						if (hitinfo.collider.gameObject == r_restart) {
                                GamePlay.SaveLevels();
                                loadingcam.transform.localScale = new Vector3(1, 1, 1);
                                Application.LoadLevel ("Scenel" + GamePlay.level + "s" + GamePlay.subLevel);
						}
						if (hitinfo.collider.gameObject == r_next) {
								// The scene name is read after UnlockNextLevel, so it uses
								// whatever GamePlay indices that call leaves.
								GamePlay.UnlockNextLevel ();
								loadingcam.transform.localScale = new Vector3 (1, 1, 1);
								Application.LoadLevel ("Scenel" + GamePlay.level + "s" + GamePlay.subLevel);
						}
				}
	}




	private float bouncespeed = 0.1f;
	/// <summary>
	/// Drops rchild with rising speed, adding 0.9 per second each frame; e.g. at 60 fps the first
	/// step moves about 0.115. Once local y is at or below -1, endLevel runs and the speed resets.
	/// </summary>
	IEnumerator ReportCamDown ()
	{

		float x = rchild.transform.localPosition.x;
		float y = rchild.transform.localPosition.y;
		float z = rchild.transform.localPosition.z;
			while (y > -1) {
						bouncespeed += 0.9f * Time.deltaTime;
						rchild.transform.localPosition = new Vector3 (x, y - bouncespeed, z);
						y = rchild.transform.localPosition.y;
						yield return null;
				}
		Debug.Log ("end game called");	
		endLevel ();
		bouncespeed = 0.1f;
		StopCoroutine ("ReportCamDown");
	}

	/// <summary>
	/// Waits 2 seconds on sublevels 2 and 8, 5 seconds on the listed ones and one frame otherwise,
	/// then reports a win only if no kills are still needed.
	/// </summary>
	IEnumerator Endbynolife ()
	{
		if(sublevel==2 || sublevel ==8)
		{
			yield return new WaitForSeconds (2);
		}
		else if(sublevel==3 || 
				sublevel==4 || 
				sublevel==7 || 
				sublevel==13 || 
				sublevel==14 || 
				sublevel==18 || 
				sublevel==19 || 
				sublevel==20 ||
				sublevel==23 || 
				sublevel==25 ||
				sublevel==29)
		{
			yield return new WaitForSeconds (5);
		}
		else
		{
			yield return null;
		}

		if (killsneeded [level, sublevel] == 0) {
			state = 3;
		} else {
			state = 2;		
		}
		game_end_check = false;
		yield return null;
	}

	IEnumerator BackTimer()
	{
		yield return new WaitForSeconds(2);
		showback=false;
		yield return null;
	}


	/// <summary>
	/// If the ad call throws, isInternet is cleared so that later ad calls are skipped.
	/// </summary>
	static public void endLevel ()
	{

		if (Menu.isInternet) {
						try {
								AdunionIns.Instance.ShowFullScreenAdCs ("gamegift");
						} catch (System.Exception) {
								Menu.isInternet = false;
						}		
				}

		
	}


}
