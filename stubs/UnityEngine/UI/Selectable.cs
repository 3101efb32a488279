// Stand-in for Unity's UI controls (Selectable, Button, Toggle, InputField): interactable state and events, clicked through Host.Click.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public enum Transition { None }
		public bool interactable { get; set; } = true;
		public Graphic targetGraphic { get; set; }
		public Transition transition { get; set; }

		// A disabled CanvasGroup is ignored; ignoreParentGroups stops the walk up, as in Unity.
		public virtual bool IsInteractable()
		{
			if (!interactable) return false;
			for (var t = transform; t; t = t.parent)
			{
				var g = t.GetComponent<CanvasGroup>();
				if (!g || !g.enabled) continue;
				if (!g.interactable) return false;
				if (g.ignoreParentGroups) break;
			}
			return true;
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		/// <summary>
		/// eventData is ignored, so a click with any pointer button fires here, whereas Unity's
		/// Button and Toggle react only to the left button.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public enum ToggleTransition { None }
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public ToggleTransition toggleTransition { get; set; }
		bool m_IsOn;
		public bool isOn
		{
			get { return m_IsOn; }
			set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) isOn = !isOn;
		}
	}

	public class InputField : Selectable
	{
		public Text textComponent { get; set; }
	}
}
