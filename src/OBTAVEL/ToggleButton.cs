/*
 * Base for toggle scripts, built like ButtonClickHandler. Awake caches the Toggle and
 * RectTransform and routes each value change to OnValueChanged. It also sets any Animator to
 * unscaled time and can centre the pivot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace OBTAVEL
{
    [RequireComponent(typeof(Toggle))]
    public abstract class ToggleButton : MonoBehaviour
    {
        public bool center_pivot = true;

        protected Toggle toggle;
        protected RectTransform rectTransform;

        protected abstract void OnValueChanged(bool val);

        protected virtual void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            toggle = GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(OnValueChanged);
            var anim = GetComponent<Animator>();
            if (anim != null)
            {
                anim.updateMode = AnimatorUpdateMode.UnscaledTime;
            }
            if (center_pivot)
            {
                RectTransformUtils.CenterPivot(rectTransform);
            }
        }

        protected void SetToggle(bool param)
        {
            // Assigning a different isOn value fires onValueChanged, so OnValueChanged also runs
            // for changes made in code.
            toggle.isOn = param;
        }
    }
}
