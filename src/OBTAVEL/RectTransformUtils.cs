using UnityEngine;

namespace OBTAVEL {
	public static class RectTransformUtils {
		/// <summary>
		/// Moves the pivot to the centre without moving the rect, so scaling grows from the middle.
		/// </summary>
		public static void CenterPivot(RectTransform rect_tran) {
			Vector2 shift = new Vector2(0.5f, 0.5f) - rect_tran.pivot;
			rect_tran.pivot = new Vector2(0.5f, 0.5f);
			rect_tran.anchoredPosition += Vector2.Scale(shift, rect_tran.rect.size);
		}
	}
}
