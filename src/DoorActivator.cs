using UnityEngine;

public class DoorActivator : MonoBehaviour
{
		public GameObject Door;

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
								Camera.main.audio.PlayOneShot (SoundScript.wallbounce);
				
						}
						Destroy (coll.gameObject);
						// The door shrinks and goes away through DoorOpen; the trigger is removed
						// so it acts only once.
						Door.AddComponent<DoorOpen> ();

						Destroy (gameObject);
				}
		}
	
}
