/*
 * Plays whole stages of level 0 with the Play helpers: firing from the launcher, the HUD and
 * result panel, when a stage is judged, the panel's buttons, the unlock saved on going home and
 * the double back press. Panel buttons are clicked through Play.Panel, the reportcam camera,
 * instead of the main one.
 */
using UnityEngine;
using Xunit;

public class StageTests
{
	static Vector3 Launcher = new Vector3 (-7.5967f, -3.512202f, 0);

	/// <summary>Plays the first stage to a win: a shot at the trig enemy, one at the trig2 enemy.</summary>
	static string Win ()
	{
		LevelManager.subLevelsUnlocked [0] = 1;
		GamePlay.SaveLevels ();
		// After a second for the ball to be ready, ppl is shot, then screen (313.6, 403.2), which
		// is world (−1.8, 3.4) from the camera by the factor 10/480.
		return Play.Stage (0) + Play.Run ("wait 1") + Play.Click ("ppl") + Play.Run ("wait 1", "click 313.6 403.2", "wait 2");
	}

	[Fact]
	public void FiringFromTheLauncher ()
	{
		Play.Stage (0);
		GameObject fired = GameObject.Find ("Sphere");
		Vector3 enemy = GameObject.Find ("ppl").transform.position;
		// A click before the ball is ready doesn't shoot but still turns it toward the target;
		// after a second it fires at speed 15 and the count drops from 6 to 5.
		Assert.DoesNotContain ("sound: shoot", Play.Click ("ppl"));
		Assert.Equal (Launcher, fired.transform.position);
		Assert.True (Vector3.Dot (fired.transform.forward, (enemy - Launcher).normalized) > 0.999f);

		string printed = Play.Run ("wait 1") + Play.Click ("ppl");
		Assert.Contains ("sound: shoot", printed);
		Assert.Contains ("Bullets: Bullets 5", printed);
		Assert.Equal (15, fired.rigidbody.velocity.magnitude, 3);
		// Renamed so that Find returns the new ball waiting at Launcher.
		fired.name = "fired";
		Assert.Equal (Launcher, GameObject.Find ("Sphere").transform.position);

		MainController.life [0, 0] = 0;
		Assert.Contains ("sound: noshoot", Play.Run ("click 10 10"));
	}

	[Fact]
	public void NoShotFromAReleaseOnMusicbg ()
	{
		Play.Stage (0);
		Play.Run ("wait 1");
		Assert.DoesNotContain ("sound: shoot", Play.Click ("musicbg"));
		Assert.Equal (6, MainController.life [0, 0]);
	}

	[Fact]
	public void HudAndResultPanel ()
	{
		string printed = Win ();
		Assert.Contains ("Kills: Kills 0", printed);
		Assert.Contains ("Bullets: Bullets 6", printed);
		Assert.Contains ("Kills: Kills 2", printed);
		Assert.Contains ("r_report_status: LEVEL COMPLETED", printed);
		Assert.True (GameObject.Find ("rchild").transform.localPosition.y <= -1);
		Assert.True (GameObject.Find ("light").GetComponent<Light> ().value > 0.5f);
		Assert.NotEqual (0, GameObject.Find ("r_next").transform.eulerAngles.y);
	}

	[Fact]
	public void StageIsJudgedWhenShotsAndBallsRunOut ()
	{
		// Stages 2 and 3 are judged later after End empties them: stage 2 between 1.9 and 2.1 s,
		// stage 3 between 4.9 and 5.1 s.
		Assert.Contains ("LEVEL COMPLETED", Play.End (0, 0));
		Assert.Contains ("LEVEL FAILED", Play.End (0, 1));
		Assert.DoesNotContain ("LEVEL", Play.End (2, 0, 1.9f));
		Assert.Contains ("LEVEL COMPLETED", Play.Run ("wait 0.2"));
		Assert.DoesNotContain ("LEVEL", Play.End (3, 0, 4.9f));
		Assert.Contains ("LEVEL COMPLETED", Play.Run ("wait 0.2"));
	}

	[Fact]
	public void NextIsHiddenWhenThereIsNoNextStageToPlay ()
	{
		// r_next is absent after failing stage 0 with one stage open and present with two; stage
		// 28 still shows it, stage 29 ends the game without it.
		LevelManager.subLevelsUnlocked [0] = 1;
		Play.End (0, 1);
		Assert.Null (GameObject.Find ("r_next"));
		LevelManager.subLevelsUnlocked [0] = 2;
		Play.End (0, 1);
		Assert.NotNull (GameObject.Find ("r_next"));
		Play.End (28, 0);
		Assert.NotNull (GameObject.Find ("r_next"));
		Assert.Contains ("r_report_status: GAME COMPLETED\n Please try our other games", Play.End (29, 0, 6));
		Assert.Null (GameObject.Find ("r_next"));
	}

	[Fact]
	public void ResultAndRestartButtons ()
	{
		Win ();
		Assert.Contains ("scene: Scenel0s1", Play.Click ("r_next", Play.Panel));
		Assert.Equal (1, GamePlay.subLevel);
		Assert.Equal (2, LevelManager.subLevelsUnlocked [0]);
		Play.Run ("wait 0.1");
		Assert.Contains ("scene: Scenel0s1", Play.Click ("restart"));
		Play.End (1, 1);
		Assert.Contains ("scene: Scenel0s1", Play.Click ("r_restart", Play.Panel));
		Play.End (1, 1);
		Assert.Contains ("scene: Main", Play.Click ("r_home", Play.Panel));
		Assert.Equal (2, LevelManager.subLevelsUnlocked [0]);
	}

	[Fact]
	public void HomeAfterAWinUnlocksTheNextStage ()
	{
		Win ();
		Play.Click ("r_home", Play.Panel);
		Assert.Equal (2, LevelManager.subLevelsUnlocked [0]);
		LevelManager.subLevelsUnlocked [0] = 1;
		GamePlay.SaveLevels ();
		Play.End (0, 0);
		Play.Click ("r_home", Play.Panel);
		Assert.Equal (2, LevelManager.subLevelsUnlocked [0]);
		PlayerPrefs.path = PlayerPrefs.path;
		// Setting the path to itself drops the cached values, so 2 must come from the saved file.
		Assert.Equal (2, PlayerPrefs.GetInt ("subLevelsUnlocked0"));
	}

	[Fact]
	public void BackTwiceLeavesTheStage ()
	{
		Play.Stage (0);
		// The first back shows the exit prompt; a back 2.1 s later still stays, one 1.6 s after
		// that leaves.
		string first = Play.Run ("back", "wait 0.1");
		Assert.Contains ("box: press back button again to exit", first);
		Assert.DoesNotContain ("scene:", first);
		Assert.DoesNotContain ("scene:", Play.Run ("wait 2", "back", "wait 0.1"));
		Assert.Contains ("scene: Main", Play.Run ("wait 1.5", "back", "wait 0.1"));
	}
}
