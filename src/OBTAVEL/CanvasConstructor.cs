/*
 * Builds Unity UI hierarchies in code. Each helper creates a named GameObject with a RectTransform
 * under a given parent, adds UI components and returns the part the caller wires up next. The
 * AddObject overloads are the base for the text, button, toggle, scroll view and input field
 * helpers, and AddText supplies the labels inside buttons, toggles and input fields. The only
 * shared state is the built-in font, loaded once and reused by every Text. An instance wraps one
 * root object stretched over its parent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Events = UnityEngine.Events;

namespace OBTAVEL {
	public class CanvasConstructor {
		public GameObject baseObject;
		public RectTransform baseTran;
		/// <summary>
		/// Loaded on the first AddText call and reused for every later Text.
		/// </summary>
		private static Font defaultFont;

		public CanvasConstructor(string nameObj) : this(nameObj, ServiceContainer.canvas) { }
		/// <summary>
		/// A zero sizeDelta with anchors from 0 to 1 makes the root fill its parent exactly,
		/// whatever the parent's size.
		/// </summary>
		public CanvasConstructor(string nameObj, RectTransform canvasRect) {
			this.baseObject = AddObject(nameObj, canvasRect, out this.baseTran);
			this.baseTran.sizeDelta = Vector2.zero;
			this.baseTran.anchorMin = Vector2.zero;
			this.baseTran.anchorMax = Vector2.one;
		}

		/// <summary>
		/// The canvas is created without a parent and scales with screen size, and the
		/// GraphicRaycaster is what lets UI under it receive pointer clicks.
		/// </summary>
		public static Canvas CreateCanvas(string nameObj, RenderMode renderMode, out RectTransform rectTransform) {
			GameObject temp = new GameObject(nameObj);
			rectTransform = temp.AddComponent<RectTransform>();
			Canvas canvas = temp.AddComponent<Canvas>();
			canvas.renderMode = renderMode;
			CanvasScaler scaler = temp.AddComponent<CanvasScaler>();
			scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
			scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
			temp.AddComponent<GraphicRaycaster>();
			return canvas;
		}

		/// <summary>
		/// Children are laid out left to right with 7 units between them and 3 units of padding on
		/// every side; AddVertical does the same top to bottom.
		/// </summary>
		public static RectTransform AddHorizontal(RectTransform parent) {
			RectTransform temp;
			HorizontalLayoutGroup horizontalLayout = AddObject("Horizontal", parent, out temp).AddComponent<HorizontalLayoutGroup>();
			horizontalLayout.spacing = 7f;
			horizontalLayout.padding = new RectOffset(3, 3, 3, 3);
			return temp;
		}

		public static RectTransform AddVertical(RectTransform parent) {
			RectTransform temp;
			VerticalLayoutGroup verticalLayout = AddObject("Vertical", parent, out temp).AddComponent<VerticalLayoutGroup>();
			verticalLayout.spacing = 7f;
			verticalLayout.padding = new RectOffset(3, 3, 3, 3);
			return temp;
		}

		/// <summary>
		/// SetParent with worldPositionStays false keeps the new object's local values instead of
		/// adjusting them to preserve its world position, so anchors set afterwards are relative to
		/// the parent.
		/// </summary>
		public static GameObject AddObject(string name, RectTransform parent, out RectTransform rectTran) {
			GameObject temp = new GameObject(name);
			rectTran = temp.AddComponent<RectTransform>();
			rectTran.SetParent(parent, false);
			return temp;
		}

		/// <summary>
		/// anchor packs anchorMin into x,y and anchorMax into z,w; rect.position becomes
		/// anchoredPosition and rect.size becomes sizeDelta. For example, anchor (0,0,1,1) with
		/// Rect(0,0,0,40) stretches the object over its parent and makes it 40 units taller than
		/// the parent.
		/// </summary>
		public static GameObject AddObject(string name, RectTransform parent, out RectTransform rectTran, Vector4 anchor, Rect rect, float pivotX = 0.5f, float pivotY = 0.5f) {
			GameObject temp = AddObject(name, parent, out rectTran);
			rectTran.pivot = new Vector2(pivotX, pivotY);
			rectTran.anchorMin = new Vector2(anchor.x, anchor.y);
			rectTran.anchorMax = new Vector2(anchor.z, anchor.w);
			rectTran.anchoredPosition = rect.position;
			rectTran.sizeDelta = rect.size;
			return temp;
		}

		public static GameObject AddObject(string name, RectTransform parent, Vector4 anchor, Rect rect, float pivotX = 0.5f, float pivotY = 0.5f) {
			RectTransform rectTran;
			return AddObject(name, parent, out rectTran, anchor, rect, pivotX, pivotY);
		}

		/// <summary>
		/// Only a height goes into the Rect, so with anchors from zero to one and height 0 the text
		/// exactly covers its parent, as the button, toggle and input field labels do.
		/// </summary>
		public static Text AddText(RectTransform parent, Vector2 anchorMin, Vector2 anchorMax, float height = 0f) {
			return AddText(parent, new Vector4(anchorMin.x, anchorMin.y, anchorMax.x, anchorMax.y), new Rect(0, 0, 0, height));
		}

		/// <summary>
		/// The text is black and centred, and its size changes to fit its rect.
		/// </summary>
		public static Text AddText(RectTransform parent, Vector4 anchor, Rect rect, float pivotX = 0.5f, float pivotY = 0.5f) {
			Text txt = AddObject("Text", parent, anchor, rect, pivotX, pivotY).AddComponent<Text>();
			if (!defaultFont) {
				defaultFont = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
			}
			txt.font = defaultFont;
			txt.resizeTextForBestFit = true;
			txt.color = Color.black;
			txt.alignment = TextAnchor.MiddleCenter;
			return txt;
		}

		/// <summary>
		/// The semi-transparent Image is the graphic that receives raycasts for clicks, and the
		/// label is a child Text stretched over the button.
		/// </summary>
		public static Button AddButton(RectTransform parent, string label, Events.UnityAction onClick) {
			RectTransform tran;
			GameObject button = AddObject("Button", parent, out tran);
			button.AddComponent<Image>().color = new Color32(255, 255, 255, 175);
			Button btn = button.AddComponent<Button>();
			AddText(tran, Vector2.zero, Vector2.one).text = label;
			btn.onClick.AddListener(onClick);
			return btn;
		}

		/// <summary>
		/// The Flag child has zero sizeDelta, so its anchors alone set its shape, and ChangeToggle
		/// moves them: when on, it fills the left half in green; when off, it fills the right half
		/// in red.
		/// </summary>
		public static Toggle AddToggle(RectTransform parent, string label, bool isOn, Action<ChangeToggle, bool> onChange) {
			RectTransform rect;
			GameObject objToggle = AddObject("Toggle", parent, out rect);
			objToggle.AddComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
			Toggle toggle = objToggle.AddComponent<Toggle>();
			toggle.toggleTransition = Toggle.ToggleTransition.None;

			RectTransform checkRect;
			GameObject go = AddObject("Flag", rect, out checkRect);
			checkRect.sizeDelta = Vector2.zero;
			ChangeToggle check = new ChangeToggle {
				background = go.AddComponent<Image>(),
				label = AddText(rect, Vector2.zero, Vector2.one),
			};
			toggle.targetGraphic = check.background;
			check.label.text = label;
			// isOn is set before the listener is attached, so setting it here triggers nothing.
			toggle.isOn = isOn;
			toggle.onValueChanged.AddListener(check.OnChange);
			// Applies the starting look directly; onChange is attached only afterwards, so the
			// caller hears about later changes but not the initial state.
			check.OnChange(isOn);
			check.OnChangeEvent += onChange;
			return toggle;
		}

		/// <summary>
		/// Makes a vertical-only scroll view whose own object is the viewport, with a Mask that
		/// uses the Image to clip the content. The content is pinned to the top edge with a top
		/// pivot and stretches across the width, so contentHeight alone sets how far it scrolls.
		/// The method returns the content, and viewTran is the viewport.
		/// </summary>
		public static RectTransform AddRectView(RectTransform parent, float contentHeight, out RectTransform viewTran) {
			GameObject viewObj = CanvasConstructor.AddObject("RectView", parent, out viewTran);
			viewTran.pivot = new Vector2(0.5f, 1f);
			ScrollRect rect = viewObj.AddComponent<ScrollRect>();
			rect.horizontal = false;
			rect.viewport = viewTran;
			viewObj.AddComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 0.3f);
			viewObj.AddComponent<Mask>();
			RectTransform contentTran;
			CanvasConstructor.AddObject("Content", viewTran, out contentTran);
			contentTran.pivot = new Vector2(0.5f, 1f);
			contentTran.sizeDelta = new Vector2(0f, contentHeight);
			contentTran.anchorMin = Vector2.up;
			contentTran.anchorMax = Vector2.one;
			rect.content = contentTran;
			return contentTran;
		}

		/// <summary>
		/// The stretched child Text becomes the field's textComponent; rich text is off so that
		/// typed markup is shown as typed.
		/// </summary>
		public static InputField AddInputField(RectTransform parent) {
			RectTransform tran;
			GameObject inputObj = CanvasConstructor.AddObject("InputField", parent, out tran);
			inputObj.AddComponent<Image>();
			InputField input = inputObj.AddComponent<InputField>();
			Text text = CanvasConstructor.AddText(tran, Vector2.zero, Vector2.one);
			text.supportRichText = false;
			input.textComponent = text;
			input.transition = Selectable.Transition.None;
			return input;
		}

		/// <summary>
		/// Holds a toggle's flag Image and label, restyles the flag on each state change, and then
		/// passes the change on to OnChangeEvent subscribers.
		/// </summary>
		public class ChangeToggle {
			public Image background;
			public Text label;
			public event Action<ChangeToggle, bool> OnChangeEvent;

			public void OnChange(bool isOn) {
				background.rectTransform.anchorMin = isOn ? Vector2.zero : new Vector2(0.5f, 0);
				background.rectTransform.anchorMax = isOn ? new Vector2(0.5f, 1) : Vector2.one;
				background.color = isOn ? new Color32(150, 220, 160, 255) : new Color32(215, 160, 160, 255);
				if (OnChangeEvent != null) OnChangeEvent(this, isOn);
			}
		}

	}
}
