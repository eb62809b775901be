using UnityEngine;

public class RotateButton : MonoBehaviour 
{
	GameObject reportcam;
	// Use this for initialization
	void Start () 
	{
		reportcam = GameObject.Find("reportcam");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Spins 3 degrees per frame only while the report screen (reportcam scale nonzero) is
		// shown.
		if(reportcam.transform.localScale != Vector3.zero)
		{
			transform.Rotate(Vector3.up *3); 
		}
	}
}
