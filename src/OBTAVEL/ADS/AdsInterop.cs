/*
 * Static hub between game code and whichever ad implementation is plugged in. Banner, native and
 * enable requests are raised as events for subscribers, while initialise, interstitial and
 * rewarded requests go to the IAdsManager in manager and do nothing when it is null. Ad lifecycle
 * callbacks hand their work to NextFrameCall.Add; the queued handlers update interstitial_shown
 * and rewarded_shown, raise the matching events and tell ExternalLinksManager whether a
 * full-screen ad is visible. Availability events from networks are forwarded unchanged.
 */
using UnityEngine;
using System;

namespace OBTAVEL.ADS
{
public class AdsInterop
{
	public static event System.Action<bool> OnShowBannerAd;
	public static event System.Action<bool> OnShowNativeAd;
	public static event System.Action OnHideBannerAd;
	public static event System.Action OnHideNativeAd;
	public static event System.Action<AdPosition, AdSize> OnRefreshBannerAd;
	public static event System.Action<AdPosition, AdSize> OnRefreshNativeAd;
	public static event System.Action<bool> OnAdsEnabled;

	public static event System.Action OnInterstitialShown;
	public static event System.Action OnInterstitialClosed;
	public static event System.Action OnRewardedShown;
	public static event System.Action OnRewardedCompleted;
	public static event System.Action OnRewardedClosed;

	public static event System.Action<AdNetwork, bool> OnBannerEvent;
	public static event System.Action<AdNetwork, bool> OnInterstitialEvent;
	public static event System.Action<AdNetwork, bool> OnRewardedEvent;
	public static event System.Action<AdNetwork, bool> OnNativeEvent;

	/// <summary>
	/// Set when a show callback's queued handler runs and cleared only after the close event has
	/// been raised.
	/// </summary>
	public static bool interstitial_shown = false;
	public static bool rewarded_shown = false;

	/// <summary>
	/// Must be assigned before InitialiseAds, ShowInterstitialAd or ShowRewarded have any effect.
	/// </summary>
	public static IAdsManager manager;

	public static void InitialiseAds(
		bool ads_enabled, 
		bool children_tagged, 
		bool for_families, 
		bool non_personalized)
	{
		if (manager != null) 
		{
			manager.InitAds(ads_enabled, children_tagged, for_families, non_personalized);
		}
	}

	// User's actions
	public static void ShowBannerAd (bool show_home_ads = false)
	{
		// Each event is null-checked because raising one with no subscribers would throw
		// NullReferenceException.
		if (OnShowBannerAd != null) { OnShowBannerAd (show_home_ads); }
	}

	public static void HideBannerAd()
	{
		if (OnHideBannerAd != null) { OnHideBannerAd(); }
	}

	public static void RefreshBannerAd( AdPosition ad_pos, AdSize ad_size)
	{
		if (OnRefreshBannerAd != null) { OnRefreshBannerAd( ad_pos, ad_size); }
	}

	public static void ShowNativeAd (bool show_home_ads = false)
	{
			if (OnShowNativeAd != null) { OnShowNativeAd (show_home_ads); }
	}

	public static void HideNativeAd()
	{
		if (OnHideNativeAd != null) { OnHideNativeAd(); }
	}

	public static void RefreshNativeAd( AdPosition ad_pos, AdSize ad_size)
	{
		if (OnRefreshNativeAd != null) { OnRefreshNativeAd( ad_pos, ad_size); }
	}

	/// <summary>Asks the ads manager to show an Interstitial ad</summary>
	/// <returns><c>true</c> if an ads manager is set, <c>false</c> if not</returns>
	public static bool ShowInterstitialAd (bool show_home_ads = false)
	{
		if (manager != null) 
		{
			manager.ShowInterstitial(show_home_ads);
			return true;
		}
		return false;
	}

	public static bool ShowRewarded (bool show_home_ads = false )
	{
		if (manager != null) 
		{
			// As with interstitials, true reports only that a manager got the request, not that an
			// ad loaded.
			manager.ShowRewarded(show_home_ads);
			return true;
		}
		return false;
	}

	/// <summary>Enable/disable all ads shown by this library</summary>
	/// <param name="enabled">if set to <c>true</c> ads will be enabled.</param>
	public static void EnableAds( bool enabled )
	{
		if (OnAdsEnabled != null) { OnAdsEnabled(enabled); }
	}

	/// <summary>
	/// Ads events
	/// </summary>
	public static void InterstitialShown ()
	{
		// Passes the work to NextFrameCall.Add instead of doing it within this call.
		NextFrameCall.Add(InterstitialShownMainThread);
	}

	private static void InterstitialShownMainThread ()
	{
		// The flag is set before the event, so subscribers already see interstitial_shown as true.
		interstitial_shown = true;
		if (OnInterstitialShown != null) { OnInterstitialShown (); }
		ExternalLinksManager.FullScreenAdVisible(true);
	}

	public static void InterstitialClosed ()
	{
		NextFrameCall.Add(InterstitialClosedMainThread);
	}

	private static void InterstitialClosedMainThread ()
	{
		if (OnInterstitialClosed != null) { OnInterstitialClosed (); }
		ExternalLinksManager.FullScreenAdVisible(false);
		// Cleared after the event, so OnInterstitialClosed handlers still read interstitial_shown
		// as true.
		interstitial_shown = false;
	}

	public static void RewardedShown ()
	{
		NextFrameCall.Add (RewardedShownMainThread);
	}

	private static void RewardedShownMainThread ()
	{
		rewarded_shown = true;
		if (OnRewardedShown != null) { OnRewardedShown (); }
		ExternalLinksManager.FullScreenAdVisible(true);
	}

	public static void RewardedCompleted ()
	{
		NextFrameCall.Add (RewardedCompletedMainThread);
	}

	/// <summary>
	/// Touches neither the flag nor ExternalLinksManager; only RewardedClosed ends the full-screen
	/// state.
	/// </summary>
	private static void RewardedCompletedMainThread ()
	{
		if (OnRewardedCompleted != null) { OnRewardedCompleted (); }
	}

	public static void RewardedClosed ()
	{
		NextFrameCall.Add (RewardedClosedMainThread);
	}

	private static void RewardedClosedMainThread ()
	{
		if (OnRewardedClosed != null) { OnRewardedClosed (); }
		ExternalLinksManager.FullScreenAdVisible(false);
		rewarded_shown = false;
	}

	// Network events
	public static void BannerEvent (AdNetwork net, bool available)
	{
		// Forwards a network's availability change as is; no flags or manager calls are involved.
		if (OnBannerEvent != null) { OnBannerEvent (net, available); }
	}

	public static void NativeEvent (AdNetwork net, bool available)
	{
		if (OnNativeEvent != null) { OnNativeEvent (net, available); }
	}

	public static void RewardedEvent (AdNetwork net, bool available)
	{
		if (OnRewardedEvent != null) { OnRewardedEvent (net, available); }
	}

	public static void InterstitialEvent (AdNetwork net, bool available)
	{
		if (OnInterstitialEvent != null) { OnInterstitialEvent (net, available); }
	}
}
}
