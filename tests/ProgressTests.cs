/*
 * Checks how the open stage count grows and that saved progress is read back from the PlayerPrefs
 * file.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	public ProgressTests ()
	{
		// An empty run only makes sure Play's static constructor has started the host and moved
		// PlayerPrefs to a temp file.
		Play.Run ();
	}

	[Fact]
	public void UnlockNextLevelMovesOnAndRaisesTheOpenCount ()
	{
		// Worked: from stage 3 with 4 open, the move to stage 4 opens a fifth; with 10 open, going
		// to 5 leaves 10.
		LevelManager.subLevelsUnlocked [0] = 4;
		GamePlay.level = 0;
		GamePlay.subLevel = 3;
		GamePlay.UnlockNextLevel ();
		Assert.Equal (4, GamePlay.subLevel);
		Assert.Equal (5, LevelManager.subLevelsUnlocked [0]);

		LevelManager.subLevelsUnlocked [0] = 10;
		GamePlay.UnlockNextLevel ();
		Assert.Equal (5, GamePlay.subLevel);
		Assert.Equal (10, LevelManager.subLevelsUnlocked [0]);

		// Past the last stage of the last level there is nowhere to go.
		GamePlay.subLevel = 29;
		GamePlay.UnlockNextLevel ();
		Assert.Equal (29, GamePlay.subLevel);
		Assert.Equal (30, LevelManager.subLevelsUnlocked [0]);
	}

	[Fact]
	public void SavedProgressIsReadBackByTheLevelSelectInALaterRun ()
	{
		LevelManager.subLevelsUnlocked [0] = 7;
		GamePlay.SaveLevels ();
		// Resetting the path drops the cached values, forcing a fresh read of the file.
		PlayerPrefs.path = PlayerPrefs.path;
		LevelManager.subLevelsUnlocked [0] = 1;
		Application.LoadLevel ("Main");
		Play.Run ("wait 0.1");
		Assert.Equal (7, LevelManager.subLevelsUnlocked [0]);
	}
}

public class LevelSelectTests
{
	[Fact]
	public void OpenStagesStartAndLockedOnesDoNot ()
	{
		LevelManager.subLevelsUnlocked [0] = 2;
		GamePlay.SaveLevels ();
		Play.Go ("Main");
		Assert.DoesNotContain ("scene:", Play.Click ("l0s2"));
		Assert.Contains ("scene: Scenel0s1", Play.Click ("l0s1"));
		Assert.Equal (1, GamePlay.subLevel);
	}
}
