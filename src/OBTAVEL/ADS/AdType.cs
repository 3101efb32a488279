/*
 * Ad formats; None sits at 255, apart from the numbered formats.
 */
using UnityEngine;

namespace OBTAVEL.ADS
{
    public enum AdType : int
    {
        Small = 0,
        Interstitial = 1,
        Rewarded = 2,
        Native = 3,
        None = 255,
    }
}
