/*
 * Drives real button clicks through scene switches and checks when the interstitial shows, when
 * the rate-me scene is inserted, and that a loadable finishes before the next scene opens. Pack is
 * a minimal LoadableObject whose coroutine raises progress by a quarter each step.
 */
using System.Collections;
using GoogleMobileAds.Api;
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FrameworkWorld;

public class OffersTests
{
	[Fact]
	public void InterstitialFollowsSwitchesThatNeitherLeaveNorEnterAListedScene()
	{
		Launch("MainMenu");
		Click("ButtonLevels");
		Host.Run(1.5f);
		Assert.Equal("Map", Scene);
		Assert.Equal(0, InterstitialAd.shows);
		Click("ButtonShop");
		Host.Run(1.5f);
		Assert.Equal("ShopTrains", Scene);
		// MainMenu to Map shows no ad but Map to ShopTrains shows one, so the interstitial depends
		// on which scenes the switch joins.
		Assert.Equal(1, InterstitialAd.shows);
		// Even with the delay marked done, leaving ShopTrains for MainMenu adds no show, so the
		// count stays 1.
		ManagerGoogle.SetInterDelayDone();
		Click("ButtonMenu");
		Host.Run(1.5f);
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(1, InterstitialAd.shows);
	}

	[Fact]
	public void RateMeSceneComesAfterLevelTwoEasyUntilThePlayerRates()
	{
		Launch("Level_2_Easy");
		Click("ButtonPause");
		Click("Panel_PauseObj/ButtonMenu");
		Host.Run(1.5f);
		Assert.Equal("RateMeScene", Scene);
		Assert.Equal("Do you like the game? Please rate it!", Find("WarningPanel/Panel/Text").GetComponent<Text>().text);
		Click("ButtonAccept");
		Host.Run(1.5f);
		Assert.Equal("Map", Scene);
		Assert.Null(Find("WarningPanel"));
		Assert.Equal(new[] { "market://details?id=com.obtavel.game" }, Host.OpenedUrls);
		// Asked before the interstitial, the rate-me offer left no ad on either switch.
		Assert.Equal(0, InterstitialAd.shows);

		// From the same level a second time the menu leads straight to Map, so the earlier
		// acceptance must persist across the relaunch.
		Relaunch("Level_2_Easy");
		Click("ButtonPause");
		Click("Panel_PauseObj/ButtonMenu");
		Host.Run(1.5f);
		Assert.Equal("Map", Scene);
	}

	class Pack : LoadableObject
	{
		float done;

		public Pack() : base("pack")
		{
			// 3 << 20 is 3145728 bytes, which the bytes string renders as 3 Mb.
			content_length = 3 << 20;
		}

		public override float progress { get { return done; } }

		protected override IEnumerator GetInstruction()
		{
			for (; done < 1f; done += 0.25f)
				yield return null;
		}
	}

	[Fact]
	public void LoadableLoadsBeforeTheNextSceneWithProgressAndBytes()
	{
		Launch("MainMenu");
		var pack = new Pack();
		pack.LoadForNextScene();
		Click("ButtonLevels");
		// Progress reaches 0.5 after two steps (0, 0.25, 0.5) while the scene is still MainMenu,
		// which shows the switch waits for the pack; half of 3 Mb gives 1.5/3.
		Assert.True(RunUntil(() => pack.progress == 0.5f));
		Assert.Equal("MainMenu", Scene);
		Assert.Equal("1.5/3 Mb", pack.GetProgressBytesString());
		Host.Run(1.5f);
		Assert.Equal("Map", Scene);
		Assert.True(pack.isDone);
	}
}
