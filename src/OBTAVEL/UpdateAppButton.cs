/*
 * Opens the store page and logs the click. On Android it stays visible only when an update is
 * already required. Otherwise it hides itself and, on Android, waits for a version check to show
 * it again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace OBTAVEL
{
    [AddComponentMenu("UI/OBTAVEL/Update App Button")]
    [DisallowMultipleComponent]
    public class UpdateAppButton : MonoBehaviour, IPointerClickHandler
    {
        protected void Awake()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // An update is already known, so the button stays active without subscribing.
                if (CheckVersionModule.IsAvailableUpdateApp())
                    return;
                // Subscribes before deactivating. The static event still reaches this inactive
                // object and can show it later.
                CheckVersionModule.OnVersionChecked += OnVersionChecked;
            }
            // hide otherwice
            gameObject.SetActive(false);
        }

        protected void OnDestroy()
        {
            // Also runs when no handler was added, since removing an absent handler from an event
            // does nothing.
            CheckVersionModule.OnVersionChecked -= OnVersionChecked;
        }

        private void OnVersionChecked(uint newVersion)
        {
            if (CheckVersionModule.IsAvailableUpdateApp())
            {
                gameObject.SetActive(true);
            }
        }

        public void OnPointerClick(PointerEventData eventData = null)
        {
            AnalyticsManager.Log(AnalyticsEvents.ui, "Click Update button");
            Application.OpenURL(ConstSettings.GetApplicationMarketURL());
        }
    }
}
