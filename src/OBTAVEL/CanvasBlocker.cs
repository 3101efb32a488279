/*
 * Reports through static events when a blocker becomes enabled (locked true) or disabled (locked
 * false), and forwards pointer clicks on it to OnClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTAVEL
{
    [DisallowMultipleComponent]
    [AddComponentMenu("UI/OBTAVEL/Canvas Blocker")]
    public class CanvasBlocker : MonoBehaviour, IPointerClickHandler
    {
        public delegate void Callback(bool locked);
        public delegate void ActionCallback();

        /// <summary>
        /// These events are static, so a subscriber hears every blocker instance. The null checks
        /// below skip raising an event when nobody is listening.
        /// </summary>
        public static event Callback OnCanvasLocked;
        public static event ActionCallback OnClick;

        protected void OnEnable()
        {
            if (OnCanvasLocked != null)
            {
                OnCanvasLocked(true);
            }
        }

        protected void OnDisable()
        {
            if (OnCanvasLocked != null)
            {
                OnCanvasLocked(false);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (OnClick != null)
            {
                OnClick();
            }
        }
    }
}
