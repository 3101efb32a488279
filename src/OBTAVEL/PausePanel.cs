/*
 * Pause menu on top of DialoguePanel that follows PauseManager. It shows while paused, unpauses on
 * blocker click or when disabled, and toggles pause on Escape. While shown it calls
 * SetSleepTimeout(false); when hidden it passes the current scene's IsNotSleep result.
 */
using UnityEngine;
using UnityEngine.UI;
using OBTAVEL.SceneManagement;

namespace OBTAVEL
{
    [DisallowMultipleComponent]
    [AddComponentMenu("UI/OBTAVEL/Pause Panel")]
    public class PausePanel : DialoguePanel
    {
        private SleeplessSceneBaseOffer sleeplessScene;
        public bool show_on_esc = true;

        private bool ignore_application_pause = true;

        protected void Start()
        {
            // Assigned in Start, which runs after the first OnEnable. ShowPannel calls from that
            // first enable therefore skip the sleep-timeout handling.
            sleeplessScene = SceneManagement.SceneLoaderBase.FindOffer<SleeplessSceneBaseOffer>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Re-syncs with the current pause state after base.OnEnable has forced the panel
            // hidden.
            ShowPannel(PauseManager.IsPaused());
            PauseManager.OnPause += OnPause;
            if (show_on_esc)
            {
                KeyListener.AddKey(KeyCode.Escape, KeyListener_OnKeyPressed);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            PauseManager.OnPause -= OnPause;
            // Disabling the menu never leaves the game paused.
            if (PauseManager.IsPaused())
            {
                PauseManager.SetPause(false);
            }
            if (show_on_esc)
            {
                KeyListener.OnKeyPressed -= KeyListener_OnKeyPressed;
            }
        }

        void KeyListener_OnKeyPressed(KeyCode key)
        {
            if (key == KeyCode.Escape)
            {
                PauseManager.TogglePause();
            }
        }

        void OnPause(bool pause)
        {
            ShowPannel(pause);
        }

        protected override void OnBlockerClick()
        {
            PauseManager.SetPause(false);
        }

        protected override void ShowPannel(bool param, bool use_tween = true)
        {
            base.ShowPannel(param, use_tween);
            if (sleeplessScene != null)
            {
                if (param)
                {
                    SleeplessSceneBaseOffer.SetSleepTimeout(false);
                }
                else
                {
                    SleeplessSceneBaseOffer.SetSleepTimeout(sleeplessScene.IsNotSleep(SceneLoaderBase.GetCurrentSceneName()));
                }
            }
        }

        protected void OnApplicationPause(bool pause)
        {
            // ignore_application_pause starts true, so backgrounding the app pauses the game only
            // after IgnoreApplicationPause(false).
            if (!ignore_application_pause & pause)
            {
                PauseManager.SetPause(true);
            }
        }

        public void IgnoreApplicationPause(bool param)
        {
            ignore_application_pause = param;
        }
    }
}
