/*
 * A ball named Sphere striking the bow consumes both and fires the bow's child arrow, arming
 * Arrow.arrowshoot so Arrow starts reacting to contacts.
 */
using UnityEngine;

public class BowandArrow : MonoBehaviour
{			

		// Use this for initialization
		void Start ()
		{

		}
	
		// Update is called once per frame
		void Update ()
		{

		}

		void OnCollisionEnter (Collision coll)
		{
				if (coll.gameObject.name == "Sphere") {
						if (Menu.ismusic) {
								Camera.main.audio.PlayOneShot (SoundScript.arrow);
				
						}
						Destroy (coll.gameObject);
						transform.FindChild ("arrow").gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
						Arrow.arrowshoot = true;
						transform.FindChild ("arrow").rigidbody.AddForce (-transform.FindChild ("arrow").transform.right * 600);
						// The arrow is moved to the bow's parent first because destroying the bow
						// would also destroy its children.
						transform.FindChild ("arrow").parent = transform.parent;

						Destroy (gameObject);
				}
		}


}
