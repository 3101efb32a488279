using UnityEngine;

namespace OBTAVEL.SceneManagement {
	/// <summary>
	/// Keeps the screen awake on the listed scenes; asked first on every switch, shows nothing.
	/// </summary>
	public abstract class SleeplessSceneBaseOffer : SceneOfferBase {
		public override int priority { get { return 100; } }

		public bool IsNotSleep(string scene_name) {
			return ScenesList().Contains(scene_name);
		}

		public static void SetSleepTimeout(bool not_sleep) {
			Screen.sleepTimeout = not_sleep ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
		}

		public override OfferReply TryShow(string current_scene, string target_scene) {
			SetSleepTimeout(IsNotSleep(target_scene));
			return OfferReply.Skipped;
		}
	}
}
