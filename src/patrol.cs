/*
 * Walks the object back and forth between a and b. State 1 goes toward b facing y 90, and state 2
 * goes back facing y -90.
 */
using UnityEngine;

public class patrol : MonoBehaviour 
{
	public Transform b;
	public Transform a;
	private float lerpfloat = 0;
	private int state = 1;
	private void Start () {
	}
	void Update () {
		if(state == 1)
		{
			if(lerpfloat<1)
			{
				animation.Play("walk");
				transform.position = Vector3.Lerp(a.position,b.position,lerpfloat);
				// Adding deltaTime/2 takes lerpfloat from 0 to 1 in about 2 seconds, so each leg
				// lasts about 2 seconds.
				lerpfloat += Time.deltaTime/2;
				transform.eulerAngles = new Vector3(0,90,0);
			}
			else
				state = 2;
		}
		// This is a separate if, not an else, so the frame that switches to state 2 already takes
		// its first step back.
		if(state == 2)
		{
			if(lerpfloat>0)
			{
				animation.Play("walk");
				transform.position = Vector3.Lerp(a.position,b.position,lerpfloat);
				lerpfloat -= Time.deltaTime/2;
				transform.eulerAngles = new Vector3(0,-90,0);
			}
			else
				state = 1;
		}
	}
}
