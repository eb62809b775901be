using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Always looks at the world point under the screen's bottom-left corner; pos and objectpos
		// go unused.
		Vector3 pos = Input.mousePosition;
		Vector3 objectpos = Camera.main.WorldToScreenPoint(new Vector3(0,0,0));
		transform.LookAt(Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)));
	}
}
