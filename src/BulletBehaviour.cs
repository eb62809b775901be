/*
 * Each left mouse press pushes the body along its local up axis with a force of 100.
 */
using UnityEngine;

public class BulletBehaviour : MonoBehaviour 
{
	private Vector3 mousepos;
	private Vector3 objectpos;
	private float angle;
	private void Start () {
	}
	
	private void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			rigidbody.AddForce(transform.up *100);
		}
	}
}
