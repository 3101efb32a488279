// Stand-in for Unity's Canvas, CanvasGroup, Font, RectOffset, RenderMode and TextAnchor: plain values, nothing drawn.
namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay }

	public enum TextAnchor { MiddleCenter = 4 }

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public int sortingOrder { get; set; }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public bool interactable { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}

	public sealed class Font : Object { }

	public class RectOffset
	{
		public RectOffset(int left, int right, int top, int bottom) { }
	}
}
