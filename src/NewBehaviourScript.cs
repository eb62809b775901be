using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Always looks at the world point under the screen's bottom-left corner.
		transform.LookAt(Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)));
	}
}
