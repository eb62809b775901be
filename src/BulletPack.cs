/*
 * A ball named Sphere striking this pack consumes both and adds 3 to the current stage's
 * MainController.life count, which is shown as Bullets.
 */
using UnityEngine;

public class BulletPack : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision coll)
	{
		if(coll.gameObject.name=="Sphere")
		{
            if (Menu.ismusic)
            {
                Camera.main.audio.PlayOneShot(SoundScript.wallbounce);
			
            }
			Destroy(coll.gameObject);

			MainController.life[MainController.level,MainController.sublevel]+=3;
			Destroy(gameObject);
			// A total of exactly 3 means the count was 0 before the pack, so a new ball is cloned
			// from SphereRef and named Sphere, the name the other scripts match.
			if(MainController.life[MainController.level,MainController.sublevel]==3 && MainController.life[MainController.level,MainController.sublevel] >0)
			{
				GameObject sphere=(GameObject)Instantiate(GameObject.Find("SphereRef"));
				sphere.name = "Sphere";
				sphere.AddComponent<ball>();
				sphere.transform.position = new Vector3(-7.5967f, -3.512202f, 0.0f);
			}
		}
	}
}
