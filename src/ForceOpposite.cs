using UnityEngine;

public class ForceOpposite : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Any body hitting this gets its rotation replaced by an all-zero quaternion.
	/// </summary>
	private void OnCollisionEnter(Collision coll)
	{
		coll.gameObject.transform.rotation = new Quaternion(0,0,0,0);
	}
}
