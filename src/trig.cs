/*
 * An enemy that is knocked down once. The first Sphere, "movable", "cardboard" or "drum" to enter
 * it updates the kill counts and level state in MainController, then turns it into a physics body
 * pushed by the hitter.
 */
using UnityEngine;

public class trig : MonoBehaviour {
	private float timelimit = 0;
	public bool collided = false;
	private float t;
	private float t2;
	private float t3;
	private GameObject arcamera;
	private Vector2 pos;
	private Vector2 size;
	// Use this for initialization
	void Start () {
		Init();
	}
	
	/// <summary>
	/// Public, so it can be run again to reset. Integer division sizes a sixteenth of the screen
	/// width by a thirteenth of its height, and the integer Random.Range gives 15 to 39.
	/// </summary>
	public void Init()
	{
		arcamera = GameObject.Find("Main Camera");
		size = new Vector2(Screen.width/16,Screen.height/13);
		timelimit = Random.Range(15,40);
		t2 = timelimit;
		t = Time.realtimeSinceStartup;
		t3 = Time.realtimeSinceStartup;
	}
	// Update is called once per frame
	void Update () {
	}
	void OnTriggerEnter(Collider coll)
	{
		// collided makes the hit count only once, even if several objects enter.
		if(!collided)
		{
			if(coll.gameObject.name == "Sphere" || coll.gameObject.name == "movable" || coll.gameObject.name == "cardboard" || coll.gameObject.name == "drum")
			{
				collided = true;
				GameObject poof = (GameObject)Instantiate(GameObject.Find("mypoof"));
				poof.transform.position = coll.transform.position;
				MainController.kills++;
				MainController.enemycount[MainController.level,MainController.sublevel]--;
				// killsneeded never goes below zero. When it exceeds the enemies left, state
				// becomes 2, and when it reaches zero, state becomes 3.
				if(MainController.killsneeded[MainController.level,MainController.sublevel]>0)
					MainController.killsneeded[MainController.level,MainController.sublevel]--;
				if(MainController.killsneeded[MainController.level,MainController.sublevel]>MainController.enemycount[MainController.level,MainController.sublevel])
					MainController.state = 2;
				if(MainController.killsneeded[MainController.level,MainController.sublevel]==0)
					MainController.state = 3;
				// The velocity is read before this object turns solid, so the push uses the
				// hitter's speed on entry.
				Vector3 velocity = coll.gameObject.rigidbody.velocity;
				collider.isTrigger = false;
				gameObject.AddComponent<Rigidbody>();
				// The added body moves only in the XY plane and turns only around z. It is pushed
				// by 20 times the hitter's velocity as both force and torque, then moved to layer
				// 10.
				gameObject.rigidbody.constraints =  RigidbodyConstraints.FreezePositionZ |RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				gameObject.rigidbody.AddForce(velocity*20);
				gameObject.rigidbody.AddTorque(velocity*20);
				gameObject.layer = 10;
			}
		}
	}
	void OnGUI()
	{
	}
}
