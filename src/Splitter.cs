/*
 * Splits a sphere once. When an object named "Sphere" enters the trigger, it plays the bounce
 * sound and makes two copies at the same pose. It turns them in opposite directions and pushes
 * them apart vertically, then destroys this splitter, while the entering sphere itself stays.
 */
using UnityEngine;

public class Splitter : MonoBehaviour
{
	private GameObject sphere;
	private void Start()
	{
		sphere = GameObject.Find("Sphere");
	}
	private void Update()
	{}
	private void OnTriggerEnter(Collider coll)
	{
		if(coll.gameObject.name == "Sphere")
		{
			if(Menu.ismusic)
				Camera.main.audio.PlayOneShot(SoundScript.wallbounce);
			GameObject Clone = (GameObject)Instantiate(coll.gameObject,coll.gameObject.transform.position,coll.gameObject.transform.rotation);
			GameObject Clone2 = (GameObject)Instantiate(coll.gameObject,coll.gameObject.transform.position,coll.gameObject.transform.rotation);
			// Copies are renamed "Sphere" so this and other trigger and collision checks still
			// recognize them.
			Clone.name = "Sphere";
			Clone2.name = "Sphere";
			Clone.transform.eulerAngles = new Vector3(Clone.transform.eulerAngles.x-180,Clone.transform.eulerAngles.y,Clone.transform.eulerAngles.z);
			Clone2.transform.eulerAngles = new Vector3(Clone2.transform.eulerAngles.x+180,Clone2.transform.eulerAngles.y,Clone2.transform.eulerAngles.z);
			// Removing ball from the copies keeps them out of the aiming, shooting and
			// constant-speed logic in ball.
			if(Clone.GetComponent<ball>())
			{
				Destroy(Clone.GetComponent<ball>());
			}
			if(Clone2.GetComponent<ball>())
			{
				Destroy(Clone2.GetComponent<ball>());
			}
			// The original velocity is added as a velocity change with y offset by -4 and +4. For
			// example, (10, 2, 0) becomes (10, -2, 0) and (10, 6, 0).
			Clone.rigidbody.AddForce(new Vector3(coll.gameObject.rigidbody.velocity.x, coll.gameObject.rigidbody.velocity.y-4, coll.gameObject.rigidbody.velocity.z),ForceMode.VelocityChange);
			Clone2.rigidbody.AddForce(new Vector3(coll.gameObject.rigidbody.velocity.x, coll.gameObject.rigidbody.velocity.y+4, coll.gameObject.rigidbody.velocity.z),ForceMode.VelocityChange);
			Destroy(gameObject);
		}
	}
}
