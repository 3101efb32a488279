using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL {
	/// <summary>
	/// Screen fade on the service canvas; receivers hear when it begins to get dark and when the
	/// screen is fully visible again.
	/// </summary>
	public static class ServiceFade {
		internal static readonly List<IFadeCallbackReceiver> receivers = new List<IFadeCallbackReceiver>();
		private static Image fade_image;

		public static void AddReceiver(IFadeCallbackReceiver receiver) {
			if (!receivers.Contains(receiver)) receivers.Add(receiver);
		}

		/// <summary>
		/// Fades to black (dark) or back to the scene over the duration in real time.
		/// </summary>
		internal static IEnumerator Fade(bool dark, float duration) {
			if (dark) Notify(r => r.OnScreenBeganToGetDark());
			if (!fade_image) fade_image = new CanvasConstructor("Fade").baseObject.AddComponent<Image>();
			fade_image.gameObject.SetActive(true);
			for (float t = 0f; t < duration; t += Time.unscaledDeltaTime) {
				fade_image.color = new Color(0f, 0f, 0f, dark ? t / duration : 1f - t / duration);
				yield return null;
			}
			fade_image.color = new Color(0f, 0f, 0f, dark ? 1f : 0f);
			if (!dark) {
				fade_image.gameObject.SetActive(false);
				Notify(r => r.OnScreenBecameFullyVisible());
			}
		}

		private static void Notify(Action<IFadeCallbackReceiver> call) {
			foreach (var receiver in receivers.ToArray()) {
				try {
					call(receiver);
				} catch (Exception e) {
					Utils.LogException(e, nameof(ServiceFade));
				}
			}
		}
	}
}
