using UnityEngine;

/// <summary>
/// The level select ("Main"): a click on an open stage's button, named "l{level}s{subLevel}",
/// plays that stage; locked ones do nothing.
/// </summary>
public class LevelManager : MonoBehaviour
{
	// How many stages of each level are open, and how many each level has.
	public static int[] subLevelsUnlocked = new int[]{1};
	public static int[] maxSubLevels = new int[]{30};
	private GameObject loadingcam;
	private Ray r;
	private RaycastHit hitinfo;

	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < subLevelsUnlocked.Length; i++) {
			subLevelsUnlocked [i] = PlayerPrefs.GetInt ("subLevelsUnlocked" + i, subLevelsUnlocked [i]);
		}
		loadingcam = GameObject.Find ("loadingcam");
	}

	// Update is called once per frame
	void Update ()
	{
		r = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Input.GetMouseButtonUp (0) && Physics.Raycast (r, out hitinfo)) {
			for (int i = 0; i < maxSubLevels.Length; i++) {
				for (int j = 0; j < subLevelsUnlocked [i]; j++) {
					if (hitinfo.collider.gameObject.name == "l" + i + "s" + j) {
						GamePlay.level = i;
						GamePlay.subLevel = j;
						loadingcam.transform.localScale = new Vector3 (1, 1, 1);
						Application.LoadLevel ("Scenel" + i + "s" + j);
					}
				}
			}
		}
	}
}
