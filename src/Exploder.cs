/*
 * When a ball named Sphere hits it, blasts every collider within radius 5: enemies named ppl that
 * are not yet marked collided become kills, get a Rigidbody and are thrown, while movable,
 * cardboard and drum objects are only pushed. Each kill updates MainController's shared counters
 * and may set its state to 2, shown as failed, or 3, shown as completed.
 */
using UnityEngine;  


  

public class Exploder : MonoBehaviour {  

      

    private float radius = 5.0F;  

    private float power = 5000.0F;  

      

    void  Blast ()  

    {  

        Vector3 explosionPos = transform.position;  

        Collider[] colliders = Physics.OverlapSphere (explosionPos, radius);  

        foreach (Collider hit in colliders){  

            if(hit.gameObject.name=="ppl" && hit.GetComponent<trig>().collided==false)
			{

				if(hit.GetComponent<trig>())
				{
					hit.GetComponent<trig>().Init();
				}

			GameObject g=(GameObject)Instantiate(GameObject.Find("mypoof"));
			g.transform.position=hit.transform.position;



            MainController.kills++;
            MainController.enemycount[MainController.level, MainController.sublevel]-=1;
            /*
             * Modifing for "kill all enemy" levels
             *.
             */
            if(MainController.killsneeded[MainController.level, MainController.sublevel]>0){
            MainController.killsneeded[MainController.level, MainController.sublevel]-=1;
            }
            // Needing more kills than enemies left marks the stage failed; e.g. needing 3 with 2
            // enemies, one kill leaves 2 needed and 1 enemy, so state becomes 2.
            if (MainController.killsneeded[MainController.level, MainController.sublevel] > MainController.enemycount[MainController.level, MainController.sublevel]) {
					MainController.state = 2;
			}

            if (MainController.killsneeded[MainController.level, MainController.sublevel] == 0) {
					MainController.state = 3;
			}


			hit.collider.isTrigger=false;
			hit.gameObject.AddComponent("Rigidbody");
			hit.gameObject.rigidbody.constraints=RigidbodyConstraints.FreezePositionZ |RigidbodyConstraints.FreezeRotationX |RigidbodyConstraints.FreezeRotationY;
			// Setting collided excludes this enemy from any later blast's kill count.
			hit.GetComponent<trig>().collided=true;
			hit.rigidbody.AddExplosionForce(this.power, explosionPos, this.radius, 3.0F);
			hit.gameObject.layer=10;

			}
			else if (hit.name=="movable" || hit.name=="cardboard" || hit.name=="drum")
			{
			hit.rigidbody.AddExplosionForce(this.power, explosionPos, this.radius, 3.0F);
			}
			Destroy(gameObject);
        }  
    }  

      

    void  OnCollisionEnter (Collision coll)  

    {  

        if (coll.gameObject.name == "Sphere") {
						Blast ();
				}
    }  
}
