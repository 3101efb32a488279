using OBTAVEL.SceneManagement;

namespace OBTAVEL.ADS.Core {
	/// <summary>
	/// Hides the banner when the screen begins to get dark; once the next scene is fully visible,
	/// places and shows it there if it is visible on that scene.
	/// </summary>
	public class SmallBannerAdLifecycle : IFadeCallbackReceiver {
		protected virtual bool IsVisibleOnScene(string scene_name) {
			return true;
		}

		protected virtual AdPosition GetPositionOnScene(string scene_name) {
			return AdPosition.Bottom_Centered;
		}

		protected virtual void Show(AdPosition position) {
			AdsInterop.RefreshBannerAd(position, AdSize.Smart_banner);
			AdsInterop.ShowBannerAd();
		}

		protected virtual void Hide() {
			AdsInterop.HideBannerAd();
		}

		public void OnScreenBeganToGetDark() {
			Hide();
		}

		public void OnScreenBecameFullyVisible() {
			string scene = SceneLoaderBase.GetCurrentSceneName();
			if (IsVisibleOnScene(scene)) Show(GetPositionOnScene(scene));
			else Hide();
		}
	}
}
