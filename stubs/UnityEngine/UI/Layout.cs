// Stand-in for Unity's UI layout parts (ScrollRect, Mask, layout groups, CanvasScaler, GraphicRaycaster): plain components keeping their settings.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }
		public RectTransform viewport { get; set; }
		public bool horizontal { get; set; }
	}

	public class Mask : UIBehaviour { }

	/// <summary>
	/// No layout is computed in this stub, whereas Unity's layout groups size and place their
	/// children.
	/// </summary>
	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ScaleWithScreenSize = 1 }
		public enum ScreenMatchMode { Expand = 1 }
		public ScaleMode uiScaleMode { get; set; }
		public ScreenMatchMode screenMatchMode { get; set; }
	}

	public class GraphicRaycaster : UIBehaviour { }
}
