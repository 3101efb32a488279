// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no network, ads load at once and show at once; a rewarded ad grants its reward as it closes.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class InitializationStatus { }

	public static class MobileAds
	{
		public static void Initialize(Action<InitializationStatus> initCompleteAction)
		{
			if (initCompleteAction != null) initCompleteAction(new InitializationStatus());
		}
	}

	public class AdRequest
	{

		public class Builder
		{
			readonly AdRequest request = new AdRequest();
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return request; }
		}
	}

	public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize(0, 0);
		public AdSize(int width, int height) { }
	}

	public class BannerView
	{
		/// <summary>Banners created and not destroyed, readable by a test.</summary>
		public static readonly List<BannerView> all = new List<BannerView>();
		public event EventHandler<EventArgs> OnAdLoaded;
		public AdSize size { get; private set; }
		public AdPosition position { get; private set; }
		public AdRequest request { get; private set; }
		public bool visible { get; private set; }

		static void ResetStatics() { all.Clear(); }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			size = adSize;
			this.position = position;
			all.Add(this);
		}

		public void LoadAd(AdRequest request)
		{
			this.request = request;
			visible = true;
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public void Show() { visible = request != null; }
		public void Hide() { visible = false; }
		public void Destroy() { visible = false; all.Remove(this); }
		public string MediationAdapterClassName() { return request != null ? "AdMobAdapter" : null; }
	}

	public class InterstitialAd
	{
		/// <summary>How many interstitials were shown, readable by a test.</summary>
		public static int shows;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
		bool loaded;

		static void ResetStatics() { shows = 0; }
		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Shown();
			if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
			Watched();
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}

		protected virtual void Shown() { shows++; }
		protected virtual void Watched() { }

		public string MediationAdapterClassName() { return loaded ? "AdMobAdapter" : null; }
	}

	/// <summary>A full-screen ad that grants its reward just before it closes.</summary>
	public class RewardedAd : InterstitialAd
	{
		/// <summary>How many rewarded ads were shown, readable by a test.</summary>
		public static new int shows;
		public event EventHandler<EventArgs> OnUserEarnedReward;

		static void ResetStatics() { shows = 0; }
		public RewardedAd(string adUnitId) : base(adUnitId) { }

		protected override void Shown() { shows++; }
		protected override void Watched() { if (OnUserEarnedReward != null) OnUserEarnedReward(this, EventArgs.Empty); }
	}

	/// <summary>A custom native template ad as the SDK hands it in its load event; this stand-in loads none.</summary>
	public class CustomNativeTemplateAd { }
}
