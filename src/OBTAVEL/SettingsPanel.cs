/*
 * Raises the static OnSettingsShown event with the new state after every show or hide, including
 * the untweened hide on each enable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace OBTAVEL
{
    [AddComponentMenu("UI/OBTAVEL/Settings Panel", 100)]
    public class SettingsPanel : DialoguePanel
    {
        public delegate void Callback(bool is_shown);
        public static event Callback OnSettingsShown;

        protected override void ShowPannel(bool param, bool use_tween = true)
        {
            base.ShowPannel(param, use_tween);
            if (OnSettingsShown != null)
            {
                OnSettingsShown(param);
            }
        }

        public void OpenSettingsPannel()
        {
            TogglePannel();
        }
    }
}
