/*
 * Turns an enemy figure into a ragdoll the first time a qualifying object enters its trigger. On
 * that hit it plays a sound, shows a pooled blood effect, and updates the shared kill, enemy and
 * required-kill counters in MainController for the current level and sublevel. It then gives the
 * body and its five named children physics bodies hinged to the body, pushes the figure with the
 * hitter's velocity, and removes it three seconds later. The collided flag makes this happen at
 * most once, whichever of the two hit branches fires.
 */
using System.Collections;
using UnityEngine;

public class trig2 : MonoBehaviour
{
	private float timelimit;

	private float t;

	private float t2;

	private float t3;

	private GameObject arcamera;

	private Vector2 pos;

	private Vector2 size;

	/// <summary>
	/// Starts false and becomes true on the first counted hit; while true, every later trigger
	/// entry is ignored, so one figure is counted at most once.
	/// </summary>
	public bool collided;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// The named objects Sphere, movable, drum and arrow count on any contact. The object named
	/// cardboard counts only when it moves faster than 0.5. Both branches run the same steps:
	/// sound, blood, counters, ragdoll, delayed removal.
	/// </summary>
	private void OnTriggerEnter(Collider coll)
	{
		if (!collided)
		{
			// Names are compared exactly, so an object whose name carries any suffix does not
			// match and passes through without effect.
			if (coll.gameObject.name == "Sphere" || coll.gameObject.name == "movable" || coll.gameObject.name == "drum" || coll.gameObject.name == "arrow")
			{
				// Sound plays only while Menu.ismusic is true. The movable and drum objects use
				// drumsound, while Sphere and arrow use bulletkill.
				if (Menu.ismusic)
				{
					if (coll.gameObject.name == "movable" || coll.gameObject.name == "drum")
					{
						Camera.main.audio.PlayOneShot(SoundScript.drumsound);
					}
					else
					{
						Camera.main.audio.PlayOneShot(SoundScript.bulletkill);
					}
				}
				// Set before the physics changes below, so contacts from the newly solid limbs
				// cannot count the figure again.
				collided = true;
				StartCoroutine(BloodParticle(coll.transform.position));
				// kills is a running total, while enemycount and killsneeded are per-stage tables
				// indexed by [level, sublevel].
				MainController.kills++;
				MainController.enemycount[MainController.level, MainController.sublevel]--;
				// Decrementing only while positive keeps killsneeded from going below zero. For
				// example, 1 becomes 0 and state is set to 3. A value already at 0 stays 0, and
				// state is set to 3 again.
				if (MainController.killsneeded[MainController.level, MainController.sublevel] > 0)
				{
					MainController.killsneeded[MainController.level, MainController.sublevel] -= 1;
				}
				if (MainController.killsneeded[MainController.level, MainController.sublevel] == 0)
				{
					MainController.state = 3;
				}
				// Read before anything else changes; the hitter must have a Rigidbody or this line
				// throws.
				Vector3 velocity = coll.gameObject.rigidbody.velocity;
				// Turning the trigger off makes the body collide physically instead of only
				// reporting overlaps.
				collider.isTrigger = false;
				gameObject.AddComponent<Rigidbody>();
				// These constraints keep the body moving in the XY plane and rotating only about
				// Z.
				gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				// The hitter's velocity is scaled into both force and torque. For a velocity of
				// (2, 0, 0), a drum gives (400, 0, 0) and any other hitter gives (180, 0, 0).
				if (coll.gameObject.name == "drum")
				{
					gameObject.rigidbody.AddForce(velocity * 200f);
					gameObject.rigidbody.AddTorque(velocity * 200f);
				}
				else
				{
					gameObject.rigidbody.AddForce(velocity * 90f);
					gameObject.rigidbody.AddTorque(velocity * 90f);
				}
				gameObject.layer = 10;
				// Each limb gets its own Rigidbody and a HingeJoint connected to the body's
				// Rigidbody, with a Y axis, a zero anchor, the same planar constraints, layer 10
				// and a solid collider. FindChild returns null for a missing child, so all five
				// children named here must exist with colliders.
				transform.FindChild("lefthand").gameObject.AddComponent<Rigidbody>();
				transform.FindChild("lefthand").gameObject.AddComponent<HingeJoint>();
				transform.FindChild("lefthand").gameObject.GetComponent<HingeJoint>().connectedBody = transform.rigidbody;
				transform.FindChild("lefthand").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0f, 1f, 0f);
				transform.FindChild("lefthand").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0f, 0f, 0f);
				transform.FindChild("lefthand").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				transform.FindChild("lefthand").gameObject.layer = 10;
				transform.FindChild("lefthand").gameObject.collider.isTrigger = false;
				transform.FindChild("righthand").gameObject.AddComponent<Rigidbody>();
				transform.FindChild("righthand").gameObject.AddComponent<HingeJoint>();
				transform.FindChild("righthand").gameObject.GetComponent<HingeJoint>().connectedBody = transform.rigidbody;
				transform.FindChild("righthand").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0f, 1f, 0f);
				transform.FindChild("righthand").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0f, 0f, 0f);
				transform.FindChild("righthand").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				transform.FindChild("righthand").gameObject.layer = 10;
				transform.FindChild("righthand").gameObject.collider.isTrigger = false;
				transform.FindChild("leftleg").gameObject.AddComponent<Rigidbody>();
				transform.FindChild("leftleg").gameObject.AddComponent<HingeJoint>();
				transform.FindChild("leftleg").gameObject.GetComponent<HingeJoint>().connectedBody = transform.rigidbody;
				transform.FindChild("leftleg").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0f, 1f, 0f);
				transform.FindChild("leftleg").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0f, 0f, 0f);
				transform.FindChild("leftleg").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				transform.FindChild("leftleg").gameObject.layer = 10;
				transform.FindChild("leftleg").gameObject.collider.isTrigger = false;
				transform.FindChild("rightleg").gameObject.AddComponent<Rigidbody>();
				transform.FindChild("rightleg").gameObject.AddComponent<HingeJoint>();
				transform.FindChild("rightleg").gameObject.GetComponent<HingeJoint>().connectedBody = transform.rigidbody;
				transform.FindChild("rightleg").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0f, 1f, 0f);
				transform.FindChild("rightleg").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0f, 0f, 0f);
				transform.FindChild("rightleg").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				transform.FindChild("rightleg").gameObject.layer = 10;
				transform.FindChild("rightleg").gameObject.collider.isTrigger = false;
				transform.FindChild("head").gameObject.AddComponent<Rigidbody>();
				transform.FindChild("head").gameObject.AddComponent<HingeJoint>();
				transform.FindChild("head").gameObject.GetComponent<HingeJoint>().connectedBody = transform.rigidbody;
				transform.FindChild("head").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0f, 1f, 0f);
				transform.FindChild("head").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0f, 0f, 0f);
				// JointLimits is a struct, so the copy is changed and assigned back. useLimits
				// must be true for the 100-degree maximum to take effect.
				JointLimits limits = transform.FindChild("head").gameObject.hingeJoint.limits;
				limits.max = 100f;
				transform.FindChild("head").gameObject.hingeJoint.limits = limits;
				transform.FindChild("head").gameObject.hingeJoint.useLimits = true;
				transform.FindChild("head").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				transform.FindChild("head").gameObject.layer = 10;
				transform.FindChild("head").gameObject.collider.isTrigger = false;
				// Started on this component, which lives on the same object the coroutine later
				// destroys.
				StartCoroutine(KillAlien(gameObject));
			}
			else if (coll.gameObject.name == "cardboard" && coll.gameObject.rigidbody.velocity.magnitude > 0.5f)
			{
				if (Menu.ismusic)
				{
					Camera.main.audio.PlayOneShot(SoundScript.drumsound);
				}
				collided = true;
				StartCoroutine(BloodParticle(coll.transform.position));
				MainController.kills++;
				MainController.enemycount[MainController.level, MainController.sublevel]--;
				if (MainController.killsneeded[MainController.level, MainController.sublevel] > 0)
				{
					MainController.killsneeded[MainController.level, MainController.sublevel] -= 1;
				}
				if (MainController.killsneeded[MainController.level, MainController.sublevel] == 0)
				{
					MainController.state = 3;
				}
				Vector3 velocity = coll.gameObject.rigidbody.velocity;
				collider.isTrigger = false;
				gameObject.AddComponent<Rigidbody>();
				gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				// In this branch the hitter's name is cardboard, so the 90 multiplier is the one
				// applied.
				if (coll.gameObject.name == "drum")
				{
					gameObject.rigidbody.AddForce(velocity * 200f);
					gameObject.rigidbody.AddTorque(velocity * 200f);
				}
				else
				{
					gameObject.rigidbody.AddForce(velocity * 90f);
					gameObject.rigidbody.AddTorque(velocity * 90f);
				}
				gameObject.layer = 10;
				transform.FindChild("lefthand").gameObject.AddComponent<Rigidbody>();
				transform.FindChild("lefthand").gameObject.AddComponent<HingeJoint>();
				transform.FindChild("lefthand").gameObject.GetComponent<HingeJoint>().connectedBody = transform.rigidbody;
				transform.FindChild("lefthand").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0f, 1f, 0f);
				transform.FindChild("lefthand").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0f, 0f, 0f);
				transform.FindChild("lefthand").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				transform.FindChild("lefthand").gameObject.layer = 10;
				transform.FindChild("lefthand").gameObject.collider.isTrigger = false;
				transform.FindChild("righthand").gameObject.AddComponent<Rigidbody>();
				transform.FindChild("righthand").gameObject.AddComponent<HingeJoint>();
				transform.FindChild("righthand").gameObject.GetComponent<HingeJoint>().connectedBody = transform.rigidbody;
				transform.FindChild("righthand").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0f, 1f, 0f);
				transform.FindChild("righthand").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0f, 0f, 0f);
				transform.FindChild("righthand").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				transform.FindChild("righthand").gameObject.layer = 10;
				transform.FindChild("righthand").gameObject.collider.isTrigger = false;
				transform.FindChild("leftleg").gameObject.AddComponent<Rigidbody>();
				transform.FindChild("leftleg").gameObject.AddComponent<HingeJoint>();
				transform.FindChild("leftleg").gameObject.GetComponent<HingeJoint>().connectedBody = transform.rigidbody;
				transform.FindChild("leftleg").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0f, 1f, 0f);
				transform.FindChild("leftleg").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0f, 0f, 0f);
				transform.FindChild("leftleg").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				transform.FindChild("leftleg").gameObject.layer = 10;
				transform.FindChild("leftleg").gameObject.collider.isTrigger = false;
				transform.FindChild("rightleg").gameObject.AddComponent<Rigidbody>();
				transform.FindChild("rightleg").gameObject.AddComponent<HingeJoint>();
				transform.FindChild("rightleg").gameObject.GetComponent<HingeJoint>().connectedBody = transform.rigidbody;
				transform.FindChild("rightleg").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0f, 1f, 0f);
				transform.FindChild("rightleg").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0f, 0f, 0f);
				transform.FindChild("rightleg").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				transform.FindChild("rightleg").gameObject.layer = 10;
				transform.FindChild("rightleg").gameObject.collider.isTrigger = false;
				transform.FindChild("head").gameObject.AddComponent<Rigidbody>();
				transform.FindChild("head").gameObject.AddComponent<HingeJoint>();
				transform.FindChild("head").gameObject.GetComponent<HingeJoint>().connectedBody = transform.rigidbody;
				transform.FindChild("head").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0f, 1f, 0f);
				transform.FindChild("head").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0f, 0f, 0f);
				JointLimits limits = transform.FindChild("head").gameObject.hingeJoint.limits;
				limits.max = 100f;
				transform.FindChild("head").gameObject.hingeJoint.limits = limits;
				transform.FindChild("head").gameObject.hingeJoint.useLimits = true;
				transform.FindChild("head").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				transform.FindChild("head").gameObject.layer = 10;
				transform.FindChild("head").gameObject.collider.isTrigger = false;
				StartCoroutine(KillAlien(gameObject));
			}
		}
	}

	private void OnGUI()
	{
	}

	/// <summary>
	/// Borrows the first inactive object from the shared blood2 pool, places it at pos and shows
	/// it. If every pool entry is active, g stays null and nothing is shown or returned.
	/// </summary>
	private IEnumerator BloodParticle(Vector3 pos)
	{
		GameObject g = null;
		for (int x = 0; x < MainController.blood2.Length; x++)
		{
			if (!MainController.blood2[x].activeInHierarchy)
			{
				MainController.blood2[x].transform.position = pos;
				MainController.blood2[x].SetActive(true);
				g = MainController.blood2[x];
				break;
			}
		}
		// After 0.3 seconds the borrowed object is hidden again, which frees it for the next hit.
		yield return new WaitForSeconds(0.3f);
		if (g != null)
		{
			g.SetActive(false);
			// The integer overload of Random.Range excludes its maximum, so the parked x lies
			// between 15 and 99, with y at -10.
			g.transform.position = new Vector3(Random.Range(15, 100), -10f, 0f);
		}
		yield return null;
	}

	/// <summary>
	/// Waits three seconds so the ragdoll can fall, then destroys g. Destroying the root also
	/// removes the limbs and their joints.
	/// </summary>
	private IEnumerator KillAlien(GameObject g)
	{
		yield return new WaitForSeconds(3f);
		Destroy(g);
		yield return null;
	}
}
