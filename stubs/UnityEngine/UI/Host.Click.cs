// Stand-in for the engine's pointer input on UI: the host clicks an object as the event system would.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static partial class Host
	{
		// The click goes to every active click handler (Button, Toggle or any IPointerClickHandler) on the
		// first object from go up to its root that has one; nothing happens for an inactive object.
		public static void Click(GameObject go)
		{
			if (!go || !go.activeInHierarchy) return;
			for (var t = go.transform; t; t = t.parent)
			{
				var handlers = new List<IPointerClickHandler>();
				foreach (var c in t.GetComponents<Component>())
					if (c is IPointerClickHandler h && (!(c is Behaviour b) || b.isActiveAndEnabled)) handlers.Add(h);
				if (handlers.Count == 0) continue;
				var data = new PointerEventData(EventSystem.current);
				foreach (var h in handlers) h.OnPointerClick(data);
				return;
			}
		}
	}
}
