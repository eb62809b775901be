/*
 * Turns the object every frame toward the cursor's world point on the z = 0 plane.
 */
using UnityEngine;

public class RotateHand2 : MonoBehaviour {
	Vector2 mousePos;
	Vector3 screenPos;
	GameObject righthand;
	// Use this for initialization
	void Start () 
	{
		righthand = transform.FindChild("righthand").gameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{
		mousePos = Input.mousePosition;
		screenPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		screenPos = new Vector3(screenPos.x,screenPos.y,0);
		transform.LookAt(screenPos);
		// Keeps just the pitch that LookAt produced, with y fixed at 90 and z at 0.
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,90,0);
	}
}
