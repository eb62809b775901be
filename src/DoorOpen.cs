using UnityEngine;

public class DoorOpen : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{

		}
	
		// Update is called once per frame
		void Update ()
		{
				// Shrinks 0.05 in y each frame, so frame rate sets the speed; at scale 1 that is
				// about 20 frames.
				if(transform.localScale.y>0)
				{
						transform.localScale = new Vector3 (transform.localScale.x, transform.localScale.y - 0.05f, transform.localScale.z);	
				}
				else
				{
						Destroy(gameObject);

				}
	
		}
}
