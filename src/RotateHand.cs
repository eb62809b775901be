/*
 * Turns the object every frame to face the cursor's world point, then fixes its angles for the arm
 * pose.
 */
using UnityEngine;

public class RotateHand : MonoBehaviour {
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
		// Flattening z to 0 keeps LookAt aiming within the XY plane.
		screenPos = new Vector3(screenPos.x,screenPos.y,0);
		transform.LookAt(screenPos);
		// Only the yaw from LookAt survives; x becomes 0 and z 90. The child hand gets fixed y and
		// z angles.
		transform.localEulerAngles = new Vector3(0,transform.localEulerAngles.y,90);		
		righthand.transform.localEulerAngles = new Vector3(righthand.transform.localEulerAngles.x,180,-270);
	}
}
