/*
 * Names the ad networks and the configuration keys each network reads, and maps between keys,
 * their positions and what they configure. ProviderParams keeps an ordered key array that both
 * indexers search: by position to get a key, by key to get its position. GetNetwork and GetType
 * derive the network and the ad format from a key's text, and FromObsoleteOrder turns an index
 * from a separate fixed ordering into a key name.
 */
using UnityEngine;
using OBTAVEL.ADS;
using System;
using System.Globalization;

namespace OBTAVEL.ADS
{
[System.Serializable]
public enum AdNetwork : int
{
    NeatPlug = 0,
    GoogleAds = 1,
    HomeAds = 2,
    MobFox = 3,
    Kidoz = 4,
    MidGAD = 5,
    HighGAD = 6,
    Appodeal = 7,
    /// <summary>
    /// GetNetwork returns 255 for unknown keys, a value no member here has.
    /// </summary>
    HomeNotAd = 8
}

public class ProviderParams
{
	public const string HOME_ADS_VALUE = "HOME";
	public const string DEMO_ADS_VALUE = "DEMO";
	public const string DEMO_ADS_VIDEO_VALUE = "DEMO_VIDEO";
	public const string DEMO_OBTAVEL_VALUE = "DEMO_OBTAVEL";
	public const string NEATPLUG_BANNER_ID = "NEATPLUG_BANNER_ID";
	public const string NEATPLUG_INTERSTITIAL_ID = "NEATPLUG_INTERSTITIAL_ID";
	/// <summary>
	/// Each instance builds its own array. After each network group sits an entry formatted from an
	/// integer constant in hexadecimal; one such entry appears twice, so the string indexer returns
	/// the first position for it.
	/// </summary>
	private readonly string[] all_params = new string[]
	{
		NEATPLUG_BANNER_ID,
		NEATPLUG_INTERSTITIAL_ID,
		0x30303030.ToString("X", CultureInfo.InvariantCulture),

		"GOOGLEADS_BANNER_ID",
		"GOOGLEADS_INTERSTITIAL_ID",
		"GOOGLEADS_NATIVE_ID",
		"GOOGLEADS_REWARDED_ID",
		"GOOGLEADS_VUNGLE_PLACEMENT_ID_INTERSTITIAL",
		"GOOGLEADS_VUNGLE_PLACEMENT_ID_REWARDED",
		0x30304730.ToString("X", CultureInfo.InvariantCulture),

		"HIGHGAD_BANNER_ID",
		"HIGHGAD_INTERSTITIAL_ID",
		"HIGHGAD_VUNGLE_PLACEMENT_ID_INTERSTITIAL",
		0x30304830.ToString("X", CultureInfo.InvariantCulture),

		"MIDGAD_BANNER_ID",
		"MIDGAD_INTERSTITIAL_ID",
		"MIDGAD_VUNGLE_PLACEMENT_ID_INTERSTITIAL",
		0x30304D30.ToString("X", CultureInfo.InvariantCulture),

		"HOMEADS_BANNER_ID",
		"HOMEADS_INTERSTITIAL_ID",
		"HOMEADS_VUNGLE_PLACEMENT_ID_INTERSTITIAL",
		0x30304830.ToString("X", CultureInfo.InvariantCulture),

		"APPODEAL_APPKEY",
	    0x41302030.ToString("X", CultureInfo.InvariantCulture),

		"MOBFOX_BANNER_ID",
		"MOBFOX_INTERSTITIAL_ID",
		0x304D3030.ToString("X", CultureInfo.InvariantCulture),

		"KIDOZ_PUB_ID",
		"KIDOZ_SECURITY_TOKEN",
	};

	public const string HOMEADS_BANNER_ID = "HOMEADS_BANNER_ID";
	public const string HOMEADS_INTERSTITIAL_ID = "HOMEADS_INTERSTITIAL_ID";
	public const string HOMEADS_VUNGLE_PLACEMENT_ID_INTERSTITIAL = "HOMEADS_VUNGLE_PLACEMENT_ID_INTERSTITIAL";
	public const string GOOGLEADS_BANNER_ID = "GOOGLEADS_BANNER_ID";
	public const string GOOGLEADS_INTERSTITIAL_ID = "GOOGLEADS_INTERSTITIAL_ID";
	public const string GOOGLEADS_NATIVE_ID = "GOOGLEADS_NATIVE_ID";
	public const string GOOGLEADS_REWARDED_ID = "GOOGLEADS_REWARDED_ID";
	public const string GOOGLEADS_VUNGLE_PLACEMENT_ID_INTERSTITIAL = "GOOGLEADS_VUNGLE_PLACEMENT_ID_INTERSTITIAL";
	public const string GOOGLEADS_VUNGLE_PLACEMENT_ID_REWARDED = "GOOGLEADS_VUNGLE_PLACEMENT_ID_REWARDED";
	public const string MIDGAD_BANNER_ID = "MIDGAD_BANNER_ID";
	public const string MIDGAD_INTERSTITIAL_ID = "MIDGAD_INTERSTITIAL_ID";
	public const string MIDGAD_VUNGLE_PLACEMENT_ID_INTERSTITIAL = "MIDGAD_VUNGLE_PLACEMENT_ID_INTERSTITIAL";
	public const string HIGHGAD_BANNER_ID = "HIGHGAD_BANNER_ID";
	public const string HIGHGAD_INTERSTITIAL_ID = "HIGHGAD_INTERSTITIAL_ID";
	public const string HIGHGAD_VUNGLE_PLACEMENT_ID_INTERSTITIAL = "HIGHGAD_VUNGLE_PLACEMENT_ID_INTERSTITIAL";
	public const string APPODEAL_APPKEY = "APPODEAL_APPKEY";
	public const string MOBFOX_BANNER_ID = "MOBFOX_BANNER_ID";
	public const string MOBFOX_INTERSTITIAL_ID = "MOBFOX_INTERSTITIAL_ID";
#pragma warning disable 0618
	public static string FromObsoleteOrder(int obsolete_index)
	{
		// A new array is built on each call; an index outside 0 to 17 throws
		// IndexOutOfRangeException.
		return new string[]
		{ 
			HOMEADS_BANNER_ID, HOMEADS_INTERSTITIAL_ID, "HOMEADS_NATIVE_ID", "HOMEADS_REWARDED_ID",
			NEATPLUG_BANNER_ID, NEATPLUG_INTERSTITIAL_ID,
			GOOGLEADS_BANNER_ID, GOOGLEADS_INTERSTITIAL_ID, GOOGLEADS_NATIVE_ID, GOOGLEADS_REWARDED_ID,
			MOBFOX_BANNER_ID, MOBFOX_INTERSTITIAL_ID, 
			KIDOZ_PUB_ID, KIDOZ_SECURITY_TOKEN,
			MIDGAD_BANNER_ID, MIDGAD_INTERSTITIAL_ID, 
			HIGHGAD_BANNER_ID, HIGHGAD_INTERSTITIAL_ID
		} [obsolete_index];
	}

#pragma warning restore 0618

	public const string KIDOZ_PUB_ID = "KIDOZ_PUB_ID";
	public const string KIDOZ_SECURITY_TOKEN = "KIDOZ_SECURITY_TOKEN";

	public string this[int index]
	{
		get
		{
			// Indices at or past the end give the placeholder; a negative index passes this check
			// and throws IndexOutOfRangeException.
			if (all_params.Length > index) { return all_params[index]; }
			return "####";
		}
	}

	public int this[string param_name]
	{
		get
		{
			// Linear, ordinal match; a null or unknown name gives -1.
			for (int i = 0; i < all_params.Length; i++)
			{
				if (all_params[i].Equals(param_name)) { return i; }
			}
			return -1;
		}
	}

	/// <summary>
	/// Hands out the instance's own array, so writes through it change what both indexers see.
	/// </summary>
	public static implicit operator string [] (ProviderParams p) { return p.all_params; }

	public static AdNetwork GetNetwork(string param_name)
	{
		switch (param_name)
		{
			case NEATPLUG_BANNER_ID:
			case NEATPLUG_INTERSTITIAL_ID: return AdNetwork.NeatPlug;
			case HOMEADS_BANNER_ID:
			case HOMEADS_INTERSTITIAL_ID:
			case HOMEADS_VUNGLE_PLACEMENT_ID_INTERSTITIAL: return AdNetwork.HomeAds;
			case GOOGLEADS_BANNER_ID:
			case GOOGLEADS_INTERSTITIAL_ID:
			case GOOGLEADS_NATIVE_ID:
			case GOOGLEADS_REWARDED_ID:
			case GOOGLEADS_VUNGLE_PLACEMENT_ID_INTERSTITIAL:
			case GOOGLEADS_VUNGLE_PLACEMENT_ID_REWARDED: return AdNetwork.GoogleAds;
			case MIDGAD_BANNER_ID:
			case MIDGAD_INTERSTITIAL_ID:
			case MIDGAD_VUNGLE_PLACEMENT_ID_INTERSTITIAL: return AdNetwork.MidGAD;
			case HIGHGAD_BANNER_ID:
			case HIGHGAD_INTERSTITIAL_ID:
			case HIGHGAD_VUNGLE_PLACEMENT_ID_INTERSTITIAL: return AdNetwork.HighGAD;
			case APPODEAL_APPKEY: return AdNetwork.Appodeal;
			case MOBFOX_BANNER_ID:
			case MOBFOX_INTERSTITIAL_ID: return AdNetwork.MobFox;
			case KIDOZ_PUB_ID:
			case KIDOZ_SECURITY_TOKEN: return AdNetwork.Kidoz;
			// Any other string, null included, falls to 255, which is not a named AdNetwork.
			default: return (AdNetwork)255;
		}
	}

	/// <summary>
	/// Substring tests run in this order, so INTERSTITIAL wins over the others;
	/// GOOGLEADS_VUNGLE_PLACEMENT_ID_REWARDED gives Rewarded, while APPODEAL_APPKEY and the KIDOZ
	/// keys give None.
	/// </summary>
	public static AdType GetType(string param_name)
	{
		if (string.IsNullOrEmpty(param_name)) { return AdType.None; }
		if (param_name.IndexOf("INTERSTITIAL") > -1) { return AdType.Interstitial; }
		if (param_name.IndexOf("BANNER") > -1) { return AdType.Small; }
		if (param_name.IndexOf("REWARDED") > -1) { return AdType.Rewarded; }
		if (param_name.IndexOf("NATIVE") > -1) { return AdType.Native; }
		return AdType.None;
	}
}
}
