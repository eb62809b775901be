/*
 * Destroys a fired arrow when its trigger meets scenery: only while the shared arrowshoot flag is
 * set, and never on ppl, its limbs or the bow.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
		public static bool arrowshoot = false;

		// Use this for initialization
		void Start ()
		{

		}
	
		// Update is called once per frame
		void Update ()
		{

		}

		void OnTriggerEnter (Collider coll)
		{
		if (arrowshoot == true) {
						if (coll.gameObject.name != "ppl" 
								&& coll.gameObject.name != "head" 
								&& coll.gameObject.name != "lefthand" 
								&& coll.gameObject.name != "righthand" 
								&& coll.gameObject.name != "leftleg" 
								&& coll.gameObject.name != "rightleg" 
								&& coll.gameObject.name != "bow_and_arrow") {
								// Clearing the static flag disarms every arrow until the bow fires
								// again.
								arrowshoot = false;
								Destroy (gameObject);
						}
			
				}

		}
}
