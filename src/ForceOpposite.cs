using UnityEngine;

public class ForceOpposite : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Any body hitting this gets its rotation reset to none (the identity).
	/// </summary>
	private void OnCollisionEnter(Collision coll)
	{
		coll.gameObject.transform.rotation = Quaternion.identity;
	}
}
