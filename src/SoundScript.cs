/*
 * Shares sound clips through static fields, read from the main camera's AudioSource components.
 * Other scripts play them with PlayOneShot on the camera's audio, checking Menu.ismusic first.
 */
using UnityEngine;

public class SoundScript : MonoBehaviour {
	public static AudioSource[] source;
	public static AudioClip blastsound;
	public static AudioClip shoot;
	public static AudioClip noshoot;
	public static AudioClip wallbounce;
	public static AudioClip drumsound;
	public static AudioClip arrow;
	public static AudioClip bulletkill;

	// Use this for initialization
	void Start () {
		// The index order fixes which clip each field gets, so the main camera needs at least
		// seven AudioSources in this exact order.
		source = Camera.main.GetComponents<AudioSource>();
		blastsound = source[0].clip;
		bulletkill = source[1].clip;
		arrow = source[2].clip;
		drumsound = source[3].clip;
		shoot = source[4].clip;
		wallbounce = source[5].clip;
		noshoot = source[6].clip;
	}
	void Update()
	{
		if(Input.GetMouseButtonUp(0))
		{
			// Plays the "noshoot" clip on mouse release only when no life is left for the current
			// level and sublevel and the report camera is hidden at zero scale.
			if(MainController.life[MainController.level,MainController.sublevel]<=0)
				if(MainController.reportcam.transform.localScale == Vector3.zero)
				{
					if(Menu.ismusic)
					Camera.main.audio.PlayOneShot(noshoot);
				}
		}

	}

}
