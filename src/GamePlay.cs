using UnityEngine;

/// <summary>
/// The stage being played and the progress through the stages, kept with PlayerPrefs.
/// </summary>
public class GamePlay
{
	public static int level = 0;
	public static int subLevel = 0;

	/// <summary>
	/// Moves to the next stage (past a level's last, to the next level's first where there is
	/// one), opens it and saves.
	/// </summary>
	public static void UnlockNextLevel ()
	{
		if (subLevel + 1 < LevelManager.maxSubLevels [level]) {
			subLevel++;
		} else if (level + 1 < LevelManager.maxSubLevels.Length) {
			level++;
			subLevel = 0;
		}
		if (LevelManager.subLevelsUnlocked [level] < subLevel + 1) {
			LevelManager.subLevelsUnlocked [level] = subLevel + 1;
		}
		SaveLevels ();
	}

	public static void SaveLevels ()
	{
		for (int i = 0; i < LevelManager.subLevelsUnlocked.Length; i++) {
			PlayerPrefs.SetInt ("subLevelsUnlocked" + i, LevelManager.subLevelsUnlocked [i]);
		}
		PlayerPrefs.Save ();
	}
}
