/*
 * Runs a timed banner-ad cycle from the realtime clock: 6 seconds after start it calls
 * CloseBannerAdCs, 15 seconds later ShowBannerAdCs, then alternates with the same gaps. Any
 * exception from the ad calls clears Menu.isInternet, which stops all later ad calls.
 */
using UnityEngine;

public class BannerAdController : MonoBehaviour {
	private bool isshowing = false;
	private float timer;
	
	// Use this for initialization
	void Start () {
		timer = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		if(isshowing)
		{
			if(Time.realtimeSinceStartup > timer + 15)
			{
				if(Menu.isInternet)
				{
					try{
						AdunionIns.Instance.ShowBannerAdCs(1);
					}
					catch (System.Exception ex)
					{
						Menu.isInternet = false;
						
					}
				}
				// The flip and timer reset happen even when the ad call is skipped, so the 15/6
				// second rhythm keeps running offline.
				isshowing = !isshowing;
				timer = Time.realtimeSinceStartup;
			}
		}
		else
		{
			if(Time.realtimeSinceStartup > timer+6)
			{
				if(Menu.isInternet)
				{
					try{
						AdunionIns.Instance.CloseBannerAdCs();
					}
					catch (System.Exception ex)
					{
						Menu.isInternet = false;
						
					}
				}
				isshowing = !isshowing;
				timer = Time.realtimeSinceStartup;
			}
		}
	}
}
