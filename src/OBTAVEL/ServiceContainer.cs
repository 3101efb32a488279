using UnityEngine;

namespace OBTAVEL {
	public static class ServiceContainer {
		private static RectTransform canvas_tran;

		/// <summary>
		/// Overlay canvas above every scene's UI, kept across scene loads; made on first use.
		/// </summary>
		public static RectTransform canvas {
			get {
				if (!canvas_tran) {
					Canvas service = CanvasConstructor.CreateCanvas("ServiceCanvas", RenderMode.ScreenSpaceOverlay, out canvas_tran);
					service.sortingOrder = short.MaxValue;
					Object.DontDestroyOnLoad(service.gameObject);
				}
				return canvas_tran;
			}
		}
	}
}
