// Stand-in for Unity's UnityEngine.EventSystems: UIBehaviour, EventSystem, pointer event data and the click handler interface.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		/// <summary>
		/// Nothing here sets it when an EventSystem is enabled, unlike Unity.
		/// </summary>
		public static EventSystem current { get; set; }
		static void ResetStatics() { current = null; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}
}
