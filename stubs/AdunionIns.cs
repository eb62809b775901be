// Stand-in for the AdunionIns ad SDK: no ads are shown, each call is printed.
using System;

public class AdunionIns
{
	public static readonly AdunionIns Instance = new AdunionIns();

	public void InitAdunionInsCs() { Console.WriteLine("ad: InitAdunionInsCs"); }
	public void ShowBannerAdCs(int position) { Console.WriteLine("ad: ShowBannerAdCs " + position); }
	public void CloseBannerAdCs() { Console.WriteLine("ad: CloseBannerAdCs"); }
	public void ShowFullScreenAdCs(string place) { Console.WriteLine("ad: ShowFullScreenAdCs " + place); }
	public void DestroyAdsCs() { Console.WriteLine("ad: DestroyAdsCs"); }
}
