/*
 * Checks the ad layer from the game's side: the banner shown in a level and hidden on the map, the
 * pixel rectangle a banner takes for a screen size and anchor, size conversion by screen density,
 * lookups in the ProviderParams key table, and the pause panel stepping aside while an
 * interstitial covers the screen. The tests drive scenes through FrameworkWorld's Launch, Click
 * and Host, and read GoogleMobileAds' BannerView.all. The aliases at the top make AdPosition and
 * AdSize mean the game's own types rather than the Google ones of the same name.
 */
using System.Linq;
using GoogleMobileAds.Api;
using OBTAVEL.ADS;
using UnityEngine;
using Xunit;
using static FrameworkWorld;
using AdPosition = OBTAVEL.ADS.AdPosition;
using AdSize = OBTAVEL.ADS.AdSize;

public class AdsTests
{
	[Fact]
	public void BannerShowsOnLevelsAndHidesOnTheMap()
	{
		Launch("Level_1_Easy");
		// Launching a level must create exactly one banner, shown at the bottom in the smart size.
		var banner = Assert.Single(BannerView.all);
		Assert.True(banner.visible);
		Assert.Equal(GoogleMobileAds.Api.AdPosition.Bottom, banner.position);
		Assert.Same(GoogleMobileAds.Api.AdSize.SmartBanner, banner.size);
		Click("ButtonPause");
		Click("Panel_PauseObj/ButtonMenu");
		// Gives the scene switch time to finish before Scene is read.
		Host.Run(1.5f);
		Assert.Equal("Map", Scene);
		// The banner may still exist after the map loads, but none may be visible.
		Assert.DoesNotContain(BannerView.all, b => b.visible);
	}

	/// <summary>
	/// Each row gives the screen width and height, the ad size in density units, the anchor, then
	/// the expected x, y, width and height. In the first row a 320x50 banner on 1080x1920 comes out
	/// 1056x165; centring puts x at (1080 - 1056) / 2 = 12 and bottom anchoring puts y at 1920 -
	/// 165 = 1755.
	/// </summary>
	[Theory]
	[InlineData(1080, 1920, 320, 50, AdPosition.Bottom_Centered, 12, 1755, 1056, 165)]
	[InlineData(1080, 1920, 1, 1, AdPosition.Top_Right, 0, 0, 1080, 132)]
	[InlineData(1080, 1920, 300, 250, AdPosition.Middle_Left, 0, 547.5, 990, 825)]
	[InlineData(1000, 1700, 300, 250, AdPosition.Bottom_Right, 43.75, 903.12, 956.25, 796.88)]
	[InlineData(2048, 1536, 320, 50, AdPosition.Top_Centered, 704, 0, 640, 100)]
	[InlineData(2400, 1080, 320, 50, AdPosition.Undefined, 0, 0, 1141.62, 178.38)]
	public void BannerRectFollowsTheNearestScreenAspect(int width, int height, int w, int h, AdPosition position, double x, double y, double bw, double bh)
	{
		// The screen size is set on Host as well as passed in, and the finally block resets Host
		// so a failed row leaves no odd screen for later tests.
		Host.ScreenWidth = width;
		Host.ScreenHeight = height;
		try
		{
			var rect = AdUtils.GetBannerRect(new AdSize(w, h), position, width, height);
			// Both sides are rounded to two decimals so float noise in the rectangle cannot fail
			// the comparison.
			Assert.Equal(new[] { x, y, bw, bh }, new double[] { rect.x, rect.y, rect.width, rect.height }.Select(v => System.Math.Round(v, 2)));
		}
		finally
		{
			Host.Reset();
		}
	}

	[Fact]
	public void AdSizeConvertsToPixelsFromTheBaseDensity()
	{
		Host.Reset();
		Host.Dpi = 320;
		// At 320 dpi a 320x50 banner doubles to 640x100, a factor of 320 / 160; a null size gives
		// a zero vector rather than an exception.
		Assert.Equal(new Vector2(640, 100), AdSize.ConvertToPixels(AdSize.Standard_banner_320x50));
		Assert.Equal(Vector2.zero, AdSize.ConvertToPixels(null));
		Host.Reset();
	}

	[Fact]
	public void ProviderParamsFindKeysAndTellTheirNetworkAndType()
	{
		var p = new ProviderParams();
		// The string indexer gives a key's index and the int indexer gives the key back, so the
		// round trip returns the key; an unknown key gives -1 and an index out of range gives
		// "####".
		Assert.Equal(ProviderParams.GOOGLEADS_REWARDED_ID, p[p[ProviderParams.GOOGLEADS_REWARDED_ID]]);
		Assert.Equal(-1, p["UNKNOWN_ID"]);
		Assert.Equal("####", p[1000]);
		// FromObsoleteOrder maps an index from the old key order to today's key name.
		Assert.Equal(ProviderParams.GOOGLEADS_BANNER_ID, ProviderParams.FromObsoleteOrder(6));
		Assert.Equal(AdNetwork.GoogleAds, ProviderParams.GetNetwork(ProviderParams.GOOGLEADS_VUNGLE_PLACEMENT_ID_REWARDED));
		Assert.Equal(AdNetwork.Kidoz, ProviderParams.GetNetwork(ProviderParams.KIDOZ_SECURITY_TOKEN));
		// A key of no known network gives the value 255 cast to AdNetwork, not an exception.
		Assert.Equal((AdNetwork)255, ProviderParams.GetNetwork("UNKNOWN_ID"));
		Assert.Equal(AdType.Interstitial, ProviderParams.GetType(ProviderParams.HOMEADS_VUNGLE_PLACEMENT_ID_INTERSTITIAL));
		Assert.Equal(AdType.Rewarded, ProviderParams.GetType(ProviderParams.GOOGLEADS_VUNGLE_PLACEMENT_ID_REWARDED));
		Assert.Equal(AdType.Small, ProviderParams.GetType(ProviderParams.MOBFOX_BANNER_ID));
		Assert.Equal(AdType.Native, ProviderParams.GetType(ProviderParams.GOOGLEADS_NATIVE_ID));
		// A key that names no ad unit reports AdType.None.
		Assert.Equal(AdType.None, ProviderParams.GetType(ProviderParams.KIDOZ_PUB_ID));
	}

	[Fact]
	public void PausePanelHidesWhileAFullScreenAdCoversTheScreen()
	{
		Launch("Level_1_Easy");
		Click("ButtonPause");
		var pause = Object.FindObjectOfType<PanelPause>().gameObject;
		// InterstitialShown is called as the ad SDK's callback would call it; the step lets the
		// pause panel react on the next frame.
		AdsInterop.InterstitialShown();
		Host.Step();
		Assert.False(pause.activeSelf);
		Assert.True(AdsInterop.interstitial_shown);
		AdsInterop.InterstitialClosed();
		Host.Step();
		Assert.True(pause.activeSelf);
		// After the ad closes, the panel is active again and can be found by its path.
		Assert.True(Find("Panel_PauseObj"));
		Assert.False(AdsInterop.interstitial_shown);
	}
}
