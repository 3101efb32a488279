using System.Collections;
using UnityEngine;

namespace OBTAVEL.SceneManagement {
	/// <summary>
	/// After a listed scene, shows the rate-me scene with a dialog until the player rates: rating
	/// opens the market page; either answer goes on to the scene that was asked for.
	/// </summary>
	public abstract class RateMeBaseOffer : SceneOfferBase {
		private const string rated_pref = "RateMeDone";

		public override int priority { get { return 60; } }

		public override OfferReply TryShow(string current_scene, string target_scene) {
			if (PlayerPrefs.GetInt(rated_pref, 0) != 0) return OfferReply.Skipped;
			OfferReply reply = base.TryShow(current_scene, target_scene);
			if (reply != OfferReply.Skipped) CoroutineHandler.Start(ShowDialog(), false);
			return reply;
		}

		private IEnumerator ShowDialog() {
			while (SceneLoaderBase.IsLoadingLevel()) yield return null;
			WarningPanel.Show("rateMessage", "rateAccept", "rateCancel")
				.OnAccept(() => PlayerPrefs.SetInt(rated_pref, 1))
				.OnAccept(GoToTarget)
				.OnCancel(GoToTarget);
		}

		private static void GoToTarget() {
			SceneLoaderBase.SwitchToScene(SceneLoaderBase.GetTargetSceneName());
		}
	}
}
