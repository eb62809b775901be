/*
 * Keeps the object aimed at the cursor until the first left click, then pushes it along its local
 * right axis with a force of 1000.
 */
using UnityEngine;

public class BulletBehaviour2 : MonoBehaviour 
{
	Vector2 mousePos;
	Vector3 screenPos;
	bool fired = false;
	Quaternion rot;
	private void Start () 
	{
		rot = transform.rotation;
	}
	private void Update () 
	{
	
		if(!fired)
		{
			mousePos = Input.mousePosition;
			// The depth passed is the camera-to-object z distance, so the cursor maps onto the
			// object's own plane; Atan2 radians become degrees for the z rotation.
			screenPos = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x,mousePos.y,transform.position.z - Camera.main.transform.position.z));
			transform.rotation = Quaternion.Euler(0, 0,Mathf.Atan2(screenPos.y - transform.position.y, screenPos.x  - transform.position.x) * 180 / Mathf.PI); 
		}
		if(Input.GetMouseButtonDown(0))
		{
			fired = true;
				rigidbody.AddForce(transform.right * 1000);
		}
	}
	private void OnCollisionEnter(Collision coll)
	{

	}
}
