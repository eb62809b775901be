/*
 * Counts object bounces for spheres. A static frame counter, shared by every instance, advances
 * once per frame. A sphere's hit counts as a bounce only if at least 3 frames have passed since
 * the last hit on any coll object, and the sphere is destroyed at 8 bounces.
 */
using UnityEngine;
using System.Collections;

public class coll : MonoBehaviour {
	public static int tbc1 = 0;
	public static int tbc2;
	public static int fc = 0;
	static int fcFrame;
	// Use this for initialization
	void Start () {
		
	}
	void Update()
	{
		// Comparing with fcFrame stops several instances from each adding to fc in the same frame.
		if(fcFrame != Time.frameCount)
			fc++;
		fcFrame = Time.frameCount;
	}
	void OnCollisionEnter(Collision coll)
	{

		if(coll.gameObject.name == "Sphere")
		{
				if(Menu.ismusic)
				{
			if(name == "cardboard"|| name == "drum")
			Camera.main.audio.PlayOneShot(SoundScript.drumsound);
				else 
					Camera.main.audio.PlayOneShot(SoundScript.wallbounce);
				}
			if(fc>=3)
				coll.gameObject.GetComponent<ball>().bouncecount++;
			// The reset happens on every Sphere hit, counted or not, so rapid repeated contacts
			// add no bounces.
			fc = 0;
				if(coll.gameObject.GetComponent<ball>().bouncecount>=8)
				{
					Destroy(coll.gameObject);
				}
		}
	}
	IEnumerator CementParticle(Vector3 pos)
	{
		yield return null;
	}
}
