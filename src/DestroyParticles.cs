using UnityEngine;

/// <summary>
/// Destroys its own GameObject five seconds after Start, regardless of playback.
/// </summary>
public class DestroyParticles : MonoBehaviour {

	//float on how long until the object gets destoyed
	private float time = 5.0f;
	
	//when the object spawns
	void Start () {
		//destory it after some time
		Destroy(gameObject, time);
	}

	void Update () {
	}
}
