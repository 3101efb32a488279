/*
 * Builds a dialog on the fly with CanvasConstructor and returns it so callers can chain OnAccept,
 * OnCancel and OnFadeClick. Handlers sit in multicast fields that the click lambdas read at click
 * time, so handlers added after construction still run. Each close flag can only turn on: once any
 * registration asks to close, that click always destroys the dialog. Click destroys the root
 * before calling the handlers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL {
	/// <summary>
	/// Dialog on the service canvas: a message, an accept button that opens the market page and a
	/// cancel button, over a dark fade. Each handler says whether its click closes the dialog.
	/// </summary>
	public class WarningPanel {
		private readonly GameObject root;
		private Action accept, cancel, fade_click;
		private bool close_on_accept, close_on_cancel, close_on_fade;

		public static WarningPanel ShowUpdateApplication() {
			return Show("updateMessage", "updateAccept", "updateCancel");
		}

		internal static WarningPanel Show(string message_key, string accept_key, string cancel_key) {
			return new WarningPanel(LocalizationManager.GetString(message_key),
				LocalizationManager.GetString(accept_key), LocalizationManager.GetString(cancel_key));
		}

		private WarningPanel(string message, string accept_label, string cancel_label) {
			CanvasConstructor dialog = new CanvasConstructor(nameof(WarningPanel));
			root = dialog.baseObject;
			root.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
			root.AddComponent<PointerClickHandler>().click += data => Click(fade_click, close_on_fade);
			RectTransform panel;
			CanvasConstructor.AddObject("Panel", dialog.baseTran, out panel, new Vector4(0.1f, 0.35f, 0.9f, 0.65f), new Rect()).AddComponent<Image>();
			CanvasConstructor.AddText(panel, new Vector2(0f, 0.4f), Vector2.one).text = message;
			RectTransform buttons = CanvasConstructor.AddHorizontal(panel);
			buttons.anchorMin = Vector2.zero;
			// With these anchors the buttons fill the bottom 40% of the panel's height.
			buttons.anchorMax = new Vector2(1f, 0.4f);
			buttons.sizeDelta = Vector2.zero;
			CanvasConstructor.AddButton(buttons, accept_label, () => {
				// Accept always opens the market page first, even when no OnAccept handler was
				// added.
				Application.OpenURL(ConstSettings.GetApplicationMarketURL());
				Click(accept, close_on_accept);
			}).name = "ButtonAccept";
			CanvasConstructor.AddButton(buttons, cancel_label, () => Click(cancel, close_on_cancel)).name = "ButtonCancel";
		}

		public WarningPanel OnAccept(Action action, bool close = true) {
			accept += action;
			// The |= means a later close of false cannot undo an earlier true.
			close_on_accept |= close;
			return this;
		}

		public WarningPanel OnCancel(Action action, bool close = true) {
			cancel += action;
			close_on_cancel |= close;
			return this;
		}

		public WarningPanel OnFadeClick(Action action, bool close = true) {
			fade_click += action;
			close_on_fade |= close;
			return this;
		}

		private void Click(Action action, bool close) {
			// With close false the dialog stays up and its buttons can be clicked again.
			if (close) UnityEngine.Object.Destroy(root);
			if (action != null) action();
		}
	}
}
