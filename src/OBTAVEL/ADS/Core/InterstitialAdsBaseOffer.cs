using OBTAVEL.SceneManagement;

namespace OBTAVEL.ADS.Core {
	/// <summary>
	/// Asks for an interstitial on every switch that neither leaves nor enters a listed scene.
	/// </summary>
	public abstract class InterstitialAdsBaseOffer : SceneOfferBase {
		public override int priority { get { return 20; } }

		public override bool IsEmpty() {
			return false;
		}

		public override OfferReply TryShow(string current_scene, string target_scene) {
			if (ScenesList().Contains(current_scene) || ScenesList().Contains(target_scene)) return OfferReply.Skipped;
			return AdsInterop.ShowInterstitialAd() ? OfferReply.ShowWithAds : OfferReply.Skipped;
		}
	}
}
