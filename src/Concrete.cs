using UnityEngine;

public class Concrete : MonoBehaviour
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
				// Concrete absorbs any Sphere that hits it.
				if (coll.gameObject.name == "Sphere") { 
						Destroy (coll.gameObject);
				}
	
		}
}
