/*
 * Routes the game's ad calls to the Google Mobile Ads SDK, keeping all state in static fields that
 * every instance shares. InitAds must run first: it builds the single ad request reused by every
 * load, resets the banner and the interstitial interval, and subscribes the banner handlers to
 * AdsInterop's events. Once the SDK reports it is initialized, InitAds loads an interstitial and a
 * rewarded ad. Each full-screen ad loads a replacement when it closes, and every load, show and
 * close is reported back through AdsInterop.
 */
using System;
using OBTAVEL.ADS;
using UnityEngine;
using G = GoogleMobileAds.Api;

/// <summary>
/// Ads manager over the Google Mobile Ads SDK, set as AdsInterop.manager. Banners follow AdsInterop's
/// banner events; interstitials keep an interval between them; rewarded ads call back on reward.
/// </summary>
public class ManagerGoogle : IAdsManager
{
	/// <summary>Seconds that must pass after an interstitial before the next one is shown.</summary>
	public static float interDelay = 60f;

	/// <summary>
	/// Set by InitAds and EnableAds. While it is false, banners are only remembered as wanted and
	/// interstitials are not shown; TryShowRewardedVideoAd does not check it.
	/// </summary>
	static bool adsEnabled;
	static G.AdRequest request;
	static G.BannerView banner;
	/// <summary>
	/// Whether the game wants a banner, kept apart from the banner object itself. A banner asked
	/// for while ads are off therefore appears when EnableAds(true) comes, or when RefreshBanner
	/// rebuilds it.
	/// </summary>
	static bool bannerVisible;
	static AdPosition bannerPos = AdPosition.Bottom_Centered;
	static AdSize bannerSize = AdSize.Smart_banner;
	static G.InterstitialAd interstitial;
	static float lastInterTime;
	/// <summary>
	/// True lets the next interstitial skip interDelay; every shown interstitial sets it back to
	/// false.
	/// </summary>
	static bool interDelayDone;
	static G.RewardedAd rewarded;
	/// <summary>
	/// Set only by the reward event and cleared after each close.
	/// </summary>
	static bool rewardEarned;
	static Action onRewarded;

	public void InitAds(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized)
	{
		adsEnabled = ads_enabled;
		var builder = new G.AdRequest.Builder().TagForChildDirectedTreatment(children_tagged);
		if (for_families) builder.AddExtra("is_designed_for_families", "true");
		if (non_personalized) builder.AddExtra("npa", "1");
		request = builder.Build();
		// A second InitAds discards the current banner; ShowBanner builds a new one with the new
		// request the next time it is asked.
		if (banner != null) banner.Destroy();
		banner = null;
		bannerVisible = false;
		ResetLastInterstitialTime();
		// Set after the reset, so the first interstitial after init is shown without waiting out
		// the interval.
		interDelayDone = true;
		onRewarded = null;

		// Static handlers, so a second InitAds does not subscribe twice.
		AdsInterop.OnShowBannerAd -= ShowBanner;
		AdsInterop.OnShowBannerAd += ShowBanner;
		AdsInterop.OnHideBannerAd -= HideBanner;
		AdsInterop.OnHideBannerAd += HideBanner;
		AdsInterop.OnRefreshBannerAd -= RefreshBanner;
		AdsInterop.OnRefreshBannerAd += RefreshBanner;
		AdsInterop.OnAdsEnabled -= EnableAds;
		AdsInterop.OnAdsEnabled += EnableAds;
		// Full-screen ads load only after the SDK reports it is initialized; until then the show
		// calls find nothing loaded and return.
		G.MobileAds.Initialize(status =>
		{
			LoadInterstitial();
			LoadRewarded();
		});
	}

	static void ShowBanner(bool show_home_ads)
	{
		bannerVisible = true;
		if (!adsEnabled) return;
		if (banner == null)
		{
			// Created lazily with the current size and position; RefreshBanner clears it, so the
			// next show rebuilds it.
			banner = new G.BannerView(ProviderParams.GOOGLEADS_BANNER_ID, ToGoogle(bannerSize), ToGoogle(bannerPos));
			banner.OnAdLoaded += (s, e) => AdsInterop.BannerEvent(AdNetwork.GoogleAds, true);
			banner.LoadAd(request);
		}
		banner.Show();
	}

	static void HideBanner()
	{
		bannerVisible = false;
		if (banner != null) banner.Hide();
	}

	static void RefreshBanner(AdPosition ad_pos, AdSize ad_size)
	{
		bannerPos = ad_pos;
		bannerSize = ad_size;
		// Position and size are changed by building a new banner, which is shown at once only if a
		// banner is wanted.
		if (banner != null) banner.Destroy();
		banner = null;
		if (bannerVisible) ShowBanner(false);
	}

	static void EnableAds(bool enabled)
	{
		adsEnabled = enabled;
		if (enabled && bannerVisible) ShowBanner(false);
		else if (!enabled && banner != null) banner.Hide();
	}

	static G.AdSize ToGoogle(AdSize size)
	{
		// Null or the smart size maps to the SDK's SmartBanner; any other size becomes a fixed w
		// by h size.
		return size == null || size == AdSize.Smart_banner ? G.AdSize.SmartBanner : new G.AdSize(size.w, size.h);
	}

	static G.AdPosition ToGoogle(AdPosition pos)
	{
		switch (pos)
		{
			case AdPosition.Top_Centered: return G.AdPosition.Top;
			case AdPosition.Top_Left: return G.AdPosition.TopLeft;
			case AdPosition.Top_Right: return G.AdPosition.TopRight;
			case AdPosition.Bottom_Left: return G.AdPosition.BottomLeft;
			case AdPosition.Bottom_Right: return G.AdPosition.BottomRight;
			// All three middle placements map to the single center position; Bottom_Centered and
			// any other value fall through to Bottom.
			case AdPosition.Middle_Centered:
			case AdPosition.Middle_Left:
			case AdPosition.Middle_Right: return G.AdPosition.Center;
			default: return G.AdPosition.Bottom;
		}
	}

	static void LoadInterstitial()
	{
		interstitial = new G.InterstitialAd(ProviderParams.GOOGLEADS_INTERSTITIAL_ID);
		interstitial.OnAdLoaded += (s, e) => AdsInterop.InterstitialEvent(AdNetwork.GoogleAds, true);
		interstitial.OnAdOpening += (s, e) => AdsInterop.InterstitialShown();
		interstitial.OnAdClosed += (s, e) =>
		{
			AdsInterop.InterstitialClosed();
			// A closed interstitial is not shown again, so a new one is created and loaded for the
			// next show.
			LoadInterstitial();
		};
		interstitial.LoadAd(request);
	}

	static void LoadRewarded()
	{
		rewarded = new G.RewardedAd(ProviderParams.GOOGLEADS_REWARDED_ID);
		rewarded.OnAdLoaded += (s, e) => AdsInterop.RewardedEvent(AdNetwork.GoogleAds, true);
		rewarded.OnAdOpening += (s, e) => AdsInterop.RewardedShown();
		rewarded.OnUserEarnedReward += (s, e) =>
		{
			rewardEarned = true;
			AdsInterop.RewardedCompleted();
		};
		rewarded.OnAdClosed += (s, e) =>
		{
			AdsInterop.RewardedClosed();
			// The callback is taken and cleared before it runs, so it runs at most once, and a
			// later close without a new show finds none.
			var action = onRewarded;
			onRewarded = null;
			// The reward is granted only when the ad was watched to its end.
			if (rewardEarned && action != null) action();
			// Reset whether or not a reward came, so it never carries over to the next ad.
			rewardEarned = false;
			LoadRewarded();
		};
		rewarded.LoadAd(request);
	}

	public void ShowInterstitial(bool use_home_ads)
	{
		if (!adsEnabled || interstitial == null || !interstitial.IsLoaded()) return;
		// Passes when the delay flag is set or interDelay has passed: with the default 60, after a
		// show at 100 s the next is blocked until 160 s. Unscaled time keeps the interval counting
		// while the time scale is zero.
		if (!interDelayDone && Time.unscaledTime - lastInterTime < interDelay) return;
		ResetLastInterstitialTime();
		interstitial.Show();
	}

	public void ShowRewarded(bool use_home_ads)
	{
		// No callback is given, so a reward earned this way reaches only
		// AdsInterop.RewardedCompleted.
		TryShowRewardedVideoAd(null);
	}

	public bool IsAdLoaded(AdType type)
	{
		return IsAdLoaded(AdNetwork.GoogleAds, type);
	}

	public bool IsAdLoaded(AdNetwork net, AdType type)
	{
		if (net != AdNetwork.GoogleAds) return false;
		switch (type)
		{
			// Reports whether a banner object exists, not whether its ad has loaded.
			case AdType.Small: return banner != null;
			case AdType.Interstitial: return interstitial != null && interstitial.IsLoaded();
			case AdType.Rewarded: return IsRewardedReady();
		}
		return false;
	}

	public string GetMediationAdapterClassName(AdNetwork net, AdType type)
	{
		if (net != AdNetwork.GoogleAds) return null;
		switch (type)
		{
			case AdType.Small: return banner != null ? banner.MediationAdapterClassName() : null;
			case AdType.Interstitial: return interstitial != null ? interstitial.MediationAdapterClassName() : null;
			case AdType.Rewarded: return rewarded != null ? rewarded.MediationAdapterClassName() : null;
		}
		return null;
	}

	public string GetCurrentErrorMessage(AdNetwork net, AdType type)
	{
		// An empty string means the ad is loaded; other networks always get the message, because
		// IsAdLoaded is false for them.
		return IsAdLoaded(net, type) ? string.Empty : "No " + type + " ad loaded from " + net;
	}

	public static bool IsRewardedReady()
	{
		return rewarded != null && rewarded.IsLoaded();
	}

	/// <summary>Shows a rewarded ad if one is loaded; onRewarded runs when it closes after the reward was earned.</summary>
	public static bool TryShowRewardedVideoAd(Action onRewarded)
	{
		// Returns false without touching the stored callback when no rewarded ad is loaded.
		if (!IsRewardedReady()) return false;
		ManagerGoogle.onRewarded = onRewarded;
		rewarded.Show();
		return true;
	}

	/// <summary>Starts the interstitial interval again from now.</summary>
	public static void ResetLastInterstitialTime()
	{
		lastInterTime = Time.unscaledTime;
		interDelayDone = false;
	}

	/// <summary>Lets the next interstitial through without waiting for the interval.</summary>
	public static void SetInterDelayDone()
	{
		interDelayDone = true;
	}
}
