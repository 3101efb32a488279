using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTAVEL {
	/// <summary>
	/// Passes the clicks on its object to the click event.
	/// </summary>
	[AddComponentMenu("UI/OBTAVEL/Pointer Click Handler")]
	public class PointerClickHandler : MonoBehaviour, IPointerClickHandler {
		public event Action<PointerEventData> click;

		public void OnPointerClick(PointerEventData eventData) {
			if (click != null) click(eventData);
		}
	}
}
