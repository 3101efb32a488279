/*
 * Hands InterstitialAdsBaseOffer a fixed set of four scenes, built once in the constructor: None,
 * MainMenu, RateMeScene and PurchaseMeNew.
 */
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.ADS.Core;

namespace OBTAVEL.SceneManagement
{
    [InitializeSceneOffer]
    public class InterstitialAdsOffer : InterstitialAdsBaseOffer
    {
        private readonly HashSet<string> not_allowed_interstitial;

        public InterstitialAdsOffer() {
            var interstitial = new HashSet<string>();
            interstitial.Add(Scenes.None);
            interstitial.Add(Scenes.MainMenu);
            interstitial.Add(Scenes.RateMeScene);
            interstitial.Add(Scenes.PurchaseMeNew);
            not_allowed_interstitial = interstitial;
        }

        public override HashSet<string> ScenesList()
        {
            // Every call returns this same set instance, not a copy.
            return not_allowed_interstitial;
        }
    }
}
