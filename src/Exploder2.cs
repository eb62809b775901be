/*
 * A bomb that goes off when a ball named Sphere or an arrow hits it: it spawns MainController's
 * explosion particle, plays the blast sound when music is on, then scans radius 3. Each enemy
 * named ppl not yet marked collided is counted as a kill, given a Rigidbody and thrown, and has
 * its head and four limbs made into hinged bodies before a coroutine removes it 3 seconds later.
 * Objects named movable, cardboard or drum are only pushed, and the bomb then disables itself
 * instead of being destroyed.
 */
using UnityEngine;
using System.Collections;

public class Exploder2 : MonoBehaviour
{
    /// <summary>
    /// Smaller reach than Exploder's 5; AddExplosionForce scales the power of 5000 down with
    /// distance inside this radius.
    /// </summary>
    private float radius = 3.0F;
    private float power = 5000.0F;


    // Use this for initialization
    void Start()
    {

    }

    void Blast()
    {
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders)
        {
            // The collided check makes each enemy count once even if several bombs reach it; the
            // flag is set first so nothing below can count it again.
            if (hit.gameObject.name == "ppl" && hit.GetComponent<trig2>().collided == false)
            {
                hit.GetComponent<trig2>().collided = true;
                MainController.kills++;
                MainController.enemycount[MainController.level, MainController.sublevel] -= 1;
                /*
                 * Modifing for "kill all enemy" levels
                 *.
                 */
                if (MainController.killsneeded[MainController.level, MainController.sublevel] > 0)
                {
                    // killsneeded stops at 0, so kills past the goal leave it there and the
                    // completed check below still holds.
                    MainController.killsneeded[MainController.level, MainController.sublevel] -= 1;
                }


                // Reaching 0 needed kills sets state 3, which MainController.OnGUI turns into the
                // LEVEL COMPLETED report.
                if (MainController.killsneeded[MainController.level, MainController.sublevel] == 0)
                {
                    MainController.state = 3;
                }

                // The collider becomes solid and a Rigidbody is added so physics can move the
                // body; Z position and X/Y rotation are frozen to keep it in the XY plane.
                hit.collider.isTrigger = false;
                hit.gameObject.AddComponent("Rigidbody");
                hit.gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                hit.rigidbody.AddExplosionForce(this.power, explosionPos, this.radius, 3.0F);
                hit.gameObject.layer = 10;
                /*
                 *Costly fragmentation
                 */

                //for left hand

                hit.transform.FindChild("lefthand").gameObject.AddComponent("Rigidbody");
                // Every ppl hit must have children named lefthand, righthand, leftleg, rightleg
                // and head. Each gets its own Rigidbody and is joined by a HingeJoint about the Y
                // axis, at the part's own origin, to the body's Rigidbody, which is why that one
                // is added first.
                hit.transform.FindChild("lefthand").gameObject.AddComponent("HingeJoint");
                hit.transform.FindChild("lefthand").gameObject.GetComponent<HingeJoint>().connectedBody = hit.transform.rigidbody;
                hit.transform.FindChild("lefthand").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0.0f, 1.0f);
                hit.transform.FindChild("lefthand").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0.0f, 0.0f, 0.0f);
                hit.transform.FindChild("lefthand").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                hit.transform.FindChild("lefthand").gameObject.layer = 10;
                hit.transform.FindChild("lefthand").gameObject.collider.isTrigger = false;

                //for right hand
                hit.transform.FindChild("righthand").gameObject.AddComponent("Rigidbody");
                hit.transform.FindChild("righthand").gameObject.AddComponent("HingeJoint");
                hit.transform.FindChild("righthand").gameObject.GetComponent<HingeJoint>().connectedBody = hit.transform.rigidbody;
                hit.transform.FindChild("righthand").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0.0f, 1.0f);
                hit.transform.FindChild("righthand").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0.0f, 0.0f, 0.0f);
                hit.transform.FindChild("righthand").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                hit.transform.FindChild("righthand").gameObject.layer = 10;
                hit.transform.FindChild("righthand").gameObject.collider.isTrigger = false;

                //for left leg
                hit.transform.FindChild("leftleg").gameObject.AddComponent("Rigidbody");
                hit.transform.FindChild("leftleg").gameObject.AddComponent("HingeJoint");
                hit.transform.FindChild("leftleg").gameObject.GetComponent<HingeJoint>().connectedBody = hit.transform.rigidbody;
                hit.transform.FindChild("leftleg").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0.0f, 1.0f);
                hit.transform.FindChild("leftleg").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0.0f, 0.0f, 0.0f);
                hit.transform.FindChild("leftleg").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                hit.transform.FindChild("leftleg").gameObject.layer = 10;
                hit.transform.FindChild("leftleg").gameObject.collider.isTrigger = false;

                //for right leg
                hit.transform.FindChild("rightleg").gameObject.AddComponent("Rigidbody");
                hit.transform.FindChild("rightleg").gameObject.AddComponent("HingeJoint");
                hit.transform.FindChild("rightleg").gameObject.GetComponent<HingeJoint>().connectedBody = hit.transform.rigidbody;
                hit.transform.FindChild("rightleg").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0.0f, 1.0f);
                hit.transform.FindChild("rightleg").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0.0f, 0.0f, 0.0f);
                hit.transform.FindChild("rightleg").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                hit.transform.FindChild("rightleg").gameObject.layer = 10;
                hit.transform.FindChild("rightleg").gameObject.collider.isTrigger = false;


                //for head
                hit.transform.FindChild("head").gameObject.AddComponent("Rigidbody");
                hit.transform.FindChild("head").gameObject.AddComponent("HingeJoint");
                hit.transform.FindChild("head").gameObject.GetComponent<HingeJoint>().connectedBody = hit.transform.rigidbody;
                hit.transform.FindChild("head").gameObject.GetComponent<HingeJoint>().axis = new Vector3(0.0f, 1.0f);
                hit.transform.FindChild("head").gameObject.GetComponent<HingeJoint>().anchor = new Vector3(0.0f, 0.0f, 0.0f);
                // JointLimits is a struct, so the limits are copied, max is set to 100 and the
                // copy is assigned back; setting max on the property directly would not compile.
                JointLimits headlimits = hit.transform.FindChild("head").gameObject.hingeJoint.limits;
                headlimits.max = 100.0f;
                hit.transform.FindChild("head").gameObject.hingeJoint.limits = headlimits;
                
                hit.transform.FindChild("head").gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                hit.transform.FindChild("head").gameObject.layer = 10;
                hit.transform.FindChild("head").gameObject.collider.isTrigger = false;


                // Running removal as a coroutine lets every kill from one blast wait out its delay
                // at the same time.
                StartCoroutine(KillAlien(hit.gameObject));
            }
            else if (hit.name == "movable" || hit.name == "cardboard" || hit.name == "drum")
            {
                // These objects must already carry a Rigidbody, since none is added for them.
                hit.rigidbody.AddExplosionForce(this.power, explosionPos, this.radius, 3.0F);
            }
            // The bomb is hidden and its collider removed rather than destroyed, because
            // destroying it would stop the KillAlien coroutines it started; without the collider
            // it cannot be set off again.
            gameObject.renderer.enabled=false;
            Destroy(collider);
        }
    }

    void OnCollisionEnter(Collision coll)
    {
        // The projectile is destroyed first, and the particle is placed where it struck.
        if (coll.gameObject.name == "Sphere" || coll.gameObject.name=="arrow")
        {
            Destroy(coll.gameObject);
            // bombparticle is loaded by MainController.Start, which must have run before any bomb
            // goes off.
            GameObject particle = (GameObject)Instantiate(MainController.bombparticle);
            particle.transform.position = coll.transform.position;

            if (Menu.ismusic)
            {
                Camera.main.audio.PlayOneShot(SoundScript.blastsound);
            }
            Blast();
        }
    }
    IEnumerator KillAlien(GameObject g)
    {
        // After 3 seconds the enemy is destroyed, and its hinged limbs go with it as children.
        yield return new WaitForSeconds(3);
        Destroy(g);
        yield return null;
    }
	
}
