/*
 * Drives the start menu with the Play helpers and checks its buttons, the back key and which ad
 * calls are printed with Menu.isInternet false or true. That flag and Engine.quit are static, so
 * each test that changes them sets them back for the tests after it.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartMenuButtons ()
	{
		Play.Go ("Menu");
		Assert.False (Menu.isInternet);
		GameObject ad = GameObject.Find ("ad1"), rateit = GameObject.Find ("rateit");
		Vector3 size = rateit.transform.localScale;
		Play.Click ("rateit");
		// After the click on rateit its scale is expected at 1.3 times the start; a click at
		// screen (10, 10), away from it, must restore the start scale.
		Assert.Equal (size * 1.3f, rateit.transform.localScale);
		Play.Run ("click 10 10");
		Assert.Equal (size, rateit.transform.localScale);
		Assert.Contains ("url: http://list.example/android?language=en&tag=gamelist", Play.Click ("moregames"));
		Assert.Contains ("scene: Main", Play.Click ("play"));

		Play.Go ("Menu");
		Assert.Same (ad, GameObject.Find ("ad1"));
		Assert.NotNull (GameObject.Find ("bg1"));
		Assert.Null (GameObject.Find ("ad"));
		Assert.Null (GameObject.Find ("bg"));
		Assert.Contains ("quit", Play.Run ("back"));
		Assert.True (Engine.quit);
		Engine.quit = false;
	}

	[Fact]
	public void OnlinePlayShowsTheStartAd ()
	{
		Play.Go ("Menu");
		Menu.isInternet = true;
		string printed = Play.Click ("play");
		// Set back before the assert, so a failing assert cannot leave later tests online.
		Menu.isInternet = false;
		Assert.Contains ("ad: ShowFullScreenAdCs gamestart", printed);
	}

	[Fact]
	public void OfflineNoAdCallButDestroyAdsAtQuit ()
	{
		Play.Go ("Menu");
		string printed = Play.Click ("rateit") + Play.Click ("play") + Play.Stage (0) + Play.Run ("back", "wait 21")
			+ Play.End (0, 0) + Play.Go ("Menu") + Play.Click ("quit");
		Engine.quit = false;
		// Across the whole offline session exactly one printed line may start with "ad:", and it
		// must be the DestroyAdsCs call.
		Assert.Equal ("ad: DestroyAdsCs", Assert.Single (printed.Split ('\n'), line => line.StartsWith ("ad:")));
	}

	[Fact]
	public void OnlineAdCalls ()
	{
		Play.Go ("Menu");
		Menu.isInternet = true;
		string rate = Play.Click ("rateit");
		string pause = Play.Stage (0) + Play.Run ("back");
		string gift = Play.End (0, 0, 2);
		string banner = "";
		// Polls in 0.01 s steps, at most 1300 of them (13 s), until a banner close is printed; the
		// waits after are timed from that frame: no banner call for 14.9 s, a show within 0.2 s,
		// none for 5.7 s, then a close.
		for (int i = 0; i < 1300 && !banner.Contains ("CloseBannerAdCs"); i++) {
			banner = Play.Run ("wait 0.01");
		}
		string hidden = Play.Run ("wait 14.9"), shown = Play.Run ("wait 0.2");
		string showing = Play.Run ("wait 5.7"), closed = Play.Run ("wait 0.2");
		Menu.isInternet = false;
		Assert.Contains ("ad: ShowFullScreenAdCs gamedetail", rate);
		Assert.Contains ("ad: ShowFullScreenAdCs gamepause", pause);
		Assert.Contains ("ad: ShowFullScreenAdCs gamegift", gift);
		Assert.DoesNotContain ("BannerAdCs", hidden);
		Assert.Contains ("ad: ShowBannerAdCs 1", shown);
		Assert.DoesNotContain ("BannerAdCs", showing);
		Assert.Contains ("ad: CloseBannerAdCs", closed);
	}
}
