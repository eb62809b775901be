/*
 * Pulses the attached light whenever the "reportcam" object has a non-zero scale. Start overrides
 * the inspector values with 0.5, 0.5 and 2.5.
 */
using UnityEngine;
using System.Collections;

public class Light : MonoBehaviour {
	public float value = 0.7f;
	private bool check = true;
	private GameObject reportcam;
	public float min = 0.7f;
	public float max = 2.2f;

	// Use this for initialization
	void Start () {
		reportcam = GameObject.Find("reportcam");
		check = true;
		value = 0.5f;
		min = 0.5f;
		max = 2.5f;
	}
	
	// Update is called once per frame
	void Update () {
		if(reportcam.transform.localScale != Vector3.zero)
		{
			if(check)
			{
				check = false;
				// Clearing check first stops a second pulse starting while this one runs; only the
				// end of IntensityDecrease sets it again.
				StartCoroutine(IntensityIncrease());
			}
		}
	}
	IEnumerator IntensityIncrease()
	{
		// One step per frame: going from 0.5 to 2.5 by 0.02 takes about 100 frames, then 1
		// second's pause before the fall at 0.03 per frame.
		while(value<max)
		{
			value += 0.02f;
			light.intensity = value;
			yield return null;
		}
		yield return new WaitForSeconds(1);
		StartCoroutine(IntensityDecrease());
	}
	IEnumerator IntensityDecrease()
	{
		while(value>min)
		{
			value -= 0.03f;
			light.intensity = value;
			yield return null;
		}
		yield return new WaitForSeconds(1);
		check = true;
	}
}
