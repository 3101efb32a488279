namespace OBTAVEL.ADS.Core {
	/// <summary>
	/// The same life cycle for the native banner.
	/// </summary>
	public class NativeBannerAdLifecycle : SmallBannerAdLifecycle {
		protected override void Show(AdPosition position) {
			AdsInterop.RefreshNativeAd(position, AdSize.Native_banner_minimal_320x80);
			AdsInterop.ShowNativeAd();
		}

		protected override void Hide() {
			AdsInterop.HideNativeAd();
		}
	}
}
