/*
 * Base for button scripts. Awake caches the RectTransform and Button and routes every click to the
 * subclass's OnButtonClick. It also switches any Animator on the object to unscaled time, so it
 * keeps animating while time is scaled to zero, and can centre the pivot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace OBTAVEL
{
    [RequireComponent(typeof(Button))]
    public abstract class ButtonClickHandler : MonoBehaviour
    {
        public bool center_pivot = true;

        protected Button button;
        protected RectTransform rectTransform;

        protected abstract void OnButtonClick();

        /// <summary>
        /// Subclasses that override Awake must call base.Awake. Otherwise button and rectTransform
        /// stay null and clicks never reach OnButtonClick.
        /// </summary>
        protected virtual void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            button = GetComponent<Button>();
            button.onClick.AddListener(OnButtonClick);
            var anim = GetComponent<Animator>();
            if(anim)
            {
                anim.updateMode = AnimatorUpdateMode.UnscaledTime;
            }
            if (center_pivot)
            {
                RectTransformUtils.CenterPivot(rectTransform);
            }
        }
    }
}
