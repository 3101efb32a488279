using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using OBTAVEL;
using OBTAVEL.SceneManagement;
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
		Assert.Equal(1, InterstitialAd.shows);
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

		Relaunch("Level_2_Easy");
		Click("ButtonPause");
		Click("Panel_PauseObj/ButtonMenu");
		Host.Run(1.5f);
		Assert.Equal("Map", Scene);
	}

	[Fact]
	public void SleeplessSceneKeepsTheScreenOn()
	{
		Launch("MainMenu");
		SceneLoader.FindOffer<SleeplessSceneOffer>().ScenesList().Add("Map");
		Click("ButtonLevels");
		Host.Run(1.5f);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Click("ButtonMenu");
		Host.Run(1.5f);
		Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
	}

	class Pack : LoadableObject
	{
		float done;

		public Pack() : base("pack")
		{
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
		Assert.True(RunUntil(() => pack.progress == 0.5f));
		Assert.Equal("MainMenu", Scene);
		Assert.Equal("1.5/3 Mb", pack.GetProgressBytesString());
		Host.Run(1.5f);
		Assert.Equal("Map", Scene);
		Assert.True(pack.isDone);
	}

	class Detour : SceneOfferBase
	{
		readonly int rank;
		readonly string scene;
		public bool asked;

		public Detour(int rank, string scene)
		{
			this.rank = rank;
			this.scene = scene;
		}

		public override int priority { get { return rank; } }
		public override HashSet<string> ScenesList() { return new HashSet<string> { "MainMenu" }; }
		public override string OfferScene() { return scene; }

		public override OfferReply TryShow(string current_scene, string target_scene)
		{
			asked = true;
			return base.TryShow(current_scene, target_scene);
		}
	}

	[Fact]
	public void HigherPriorityOfferShowsItsSceneFirstWhileTheTargetWaits()
	{
		Launch("MainMenu");
		var low = new Detour(10, "ShopTrains");
		SceneLoader.AddOffer(low);
		SceneLoader.AddOffer(new Detour(70, "MapInfinity"));
		Click("ButtonLevels");
		Host.Run(1.5f);
		Assert.Equal("MapInfinity", Scene);
		Assert.Equal("Map", SceneLoader.GetTargetSceneName());
		Assert.False(low.asked);
	}
}
