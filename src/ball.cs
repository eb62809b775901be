/*
 * Aims and fires the player's sphere. Until fired it sits at "spherepos" facing the cursor. A
 * mouse release fires it, spends one life for the current level and sublevel, and spawns a hidden
 * replacement sphere with its own ball component while lives remain. After firing, LateUpdate
 * holds its speed constant.
 */
using UnityEngine;

public class ball : MonoBehaviour 
{
	Vector2 mousePos;
	Vector3 screenPos;
	bool fired = false;
	
	Quaternion rot;
	public static Vector3 savedVelocity;
	public static Vector3 savedAngularVelocity;
	
	public Transform spherepos;
	
	public int bouncecount;
	private float constantSpeed = 15.0f;
	private float smoothingFactor = 1.0f;
	public bool shoot = true;
	private float t;
	private float tlimit = 1;
	private GameObject reportcam;
	
	private void Start () 
	{
		bouncecount = 0;
		rot = transform.rotation;
		spherepos = GameObject.Find("spherepos").transform;
		renderer.enabled = false;
		t = Time.realtimeSinceStartup;
		reportcam = GameObject.Find("reportcam");
		shoot = true;
		
	}
	
	/// <summary>
	/// Lerp with t = 1 returns the target, so each frame the velocity becomes its direction times
	/// 15. For example, (3, 4, 0) becomes (9, 12, 0), while a zero velocity stays zero.
	/// </summary>
	private void LateUpdate() 
	{    
		Vector3 velocity = rigidbody.velocity;
		
		Vector3 normalizedVelocity = velocity.normalized;
		
		Vector3 targetVelocity = normalizedVelocity * constantSpeed;

		rigidbody.velocity = Vector3.Lerp(velocity, targetVelocity, 1.0f);
	}
	private void Update () 
	{
		
		// Once the report camera has a non-zero scale, shoot stays false, and only Start sets it
		// back.
		if(reportcam.transform.localScale != Vector3.zero)
		{
			shoot = false;
		}

		if(!fired)
		{
			transform.position = spherepos.position;
			mousePos = Input.mousePosition;
			screenPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			screenPos = new Vector3(screenPos.x,screenPos.y,0);
			transform.LookAt(screenPos);
		}
		// Firing needs shoot still true and at least one second since Start, so a freshly spawned
		// replacement cannot fire on the same release.
		if(shoot && t + tlimit <= Time.realtimeSinceStartup)
		{
			if(Input.GetMouseButtonUp(0))
			{
				// With no collider under the cursor the push is 300. Any collider other than
				// musicbg gives 400, and clicking musicbg does not fire at all.
				if(!MainController.hitinfo.collider)
				{
					renderer.enabled = true;
					bouncecount = 0;
					shoot = false;
					fired = true;
					gameObject.layer = 11;
					rigidbody.AddForce(transform.forward *300); 
					// The shoot sound checks life before the decrement, so it plays whenever a
					// life remained for this shot.
					if(MainController.life[MainController.level,MainController.sublevel]>0)
						if(Menu.ismusic)
					Camera.main.audio.PlayOneShot(SoundScript.shoot);
					MainController.life[GamePlay.level,GamePlay.subLevel]--;
					if(MainController.life[MainController.level,MainController.sublevel] > 0)
					{
						GameObject Clone = (GameObject)Instantiate(GameObject.Find("SphereRef"));
						Clone.renderer.enabled = false;
						Clone.name = "Sphere";
						Clone.AddComponent<ball>();
						Clone.transform.position = spherepos.position;
						Clone.layer = 13;
						// This fixed position replaces the spherepos value set two lines earlier.
						// Layer 13 marks the waiting sphere, and layer 11 a fired one.
						Clone.transform.position = new Vector3(-7.5967f,-3.512202f,0);
					}
					
				}
				else
				{
					if(MainController.hitinfo.collider.gameObject != MainController.musicbg)
					{
						renderer.enabled = true;
						bouncecount = 0;
						shoot = false;
						fired = true;
						gameObject.layer = 11;
						rigidbody.AddForce(transform.forward *400); 
						if(MainController.life[MainController.level,MainController.sublevel]>0)
							if(Menu.ismusic)
						Camera.main.audio.PlayOneShot(SoundScript.shoot);
						MainController.life[GamePlay.level,GamePlay.subLevel]--;
						if(MainController.life[MainController.level,MainController.sublevel] > 0)
						{
							GameObject Clone = (GameObject)Instantiate(GameObject.Find("SphereRef"));
							Clone.renderer.enabled = false;
							Clone.name = "Sphere";
							Clone.AddComponent<ball>();
							Clone.transform.position = spherepos.position;
							Clone.layer = 13;
							Clone.transform.position = new Vector3(-7.5967f,-3.512202f,0);
						}
					}
				}
			}
		}
	}
}
