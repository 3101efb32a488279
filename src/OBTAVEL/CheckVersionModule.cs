/*
 * Checks, on Android only, whether the app is behind its Google Play version and prompts for an
 * update. StaticAwake defers CheckVersion to the next frame. CheckVersion either downloads the
 * store page, when online and Utils.HasTimePassed allows it, or goes straight to ShowCheckResult.
 * DownloadVersionGooglePlay scrapes the version after a "Current Version" marker and hands it to
 * CompareVersion, which keeps the required version and first-detection time in PlayerPrefs and
 * raises OnVersionChecked. ShowCheckResult reads those prefs, so the prompt also works offline.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace OBTAVEL
{
    public static class CheckVersionModule
    {
        private const string dataLastCheckVersionPref = "dateVersLastCheck";
        private const string firstRequereUpdatePref = "dateFirstRequereUpdate";
        private const string requereUpdateVersionPref = "requereVersionUpdate";
        /// <summary>
        /// Raised only by CompareVersion, with the parsed store version, which can be 0. It is not
        /// raised when the download fails or no version text is found.
        /// </summary>
        public static event Action<uint> OnVersionChecked;

        [AwakeStatic()]
        private static void StaticAwake()
        {
            AwakeStatic.Done(typeof(CheckVersionModule));
            NextFrameCall.Add(CheckVersion);
        }

        public static void CheckVersion()
        {
            if (Application.platform != RuntimePlatform.Android)
                return;
            // check if has internet connection
            if (Application.internetReachability != NetworkReachability.NotReachable && Utils.HasTimePassed(dataLastCheckVersionPref, 1))
            {
                // download app version information from google play
                CoroutineHandler.Start(DownloadVersionGooglePlay());
            }
            else
            {
                // Offline or before the next check is due, the verdict comes from prefs saved by
                // an earlier successful check.
                ShowCheckResult();
            }
        }

        private static void ShowCheckResult()
        {
            if (IsAvailableUpdateApp())
            {
                // Once Utils.HasTimePassed reports 14 since the first detection, Application.Quit
                // is added to cancel, so declining closes the app. Before that, cancel and fade
                // clicks only log.
                if (Utils.HasTimePassed(firstRequereUpdatePref, 14, false))
                {
                    WarningPanel.ShowUpdateApplication()
                        .OnAccept(OnUpdateAppAccept, false)
                        .OnCancel(OnUpdateAppCancel, false)
                        .OnCancel(Application.Quit, false);
                }
                else
                {
                    WarningPanel.ShowUpdateApplication()
                        .OnAccept(OnUpdateAppAccept, false)
                        .OnCancel(OnUpdateAppCancel)
                        .OnFadeClick(OnUpdateAppCancel);
                }
            }
        }

        private static void OnUpdateAppAccept()
        {
            AnalyticsManager.Log(AnalyticsEvents.ui, "Choice update");
        }

        private static void OnUpdateAppCancel()
        {
            AnalyticsManager.Log(AnalyticsEvents.ui, "Cancel update");
        }

        public static bool IsAvailableUpdateApp()
        {
            // With nothing stored, the default 0 makes this false for any non-negative version
            // number.
            return (ConstSettings.GetVersionNumber() < PlayerPrefs.GetInt(requereUpdateVersionPref, 0));
        }

        private static void CompareVersion(string loadedVersion)
        {
            var current_version = ConstSettings.GetVersionNumber();
            var loaded_version = ConstSettings.GetVersionNumber(loadedVersion);
            // A zero or not-newer store version clears both prefs, which removes the prompt. A
            // newer one is stored, but the first-detection time is written only once, so later
            // checks do not restart the grace period.
            if (loaded_version != 0 && current_version < loaded_version)
            {
                PlayerPrefs.SetInt(requereUpdateVersionPref, (int)loaded_version);
                if (!PlayerPrefs.HasKey(firstRequereUpdatePref))
                {
                    Utils.SetCurrentTimeToPref(firstRequereUpdatePref);
                }
            }
            else
            {
                PlayerPrefs.DeleteKey(firstRequereUpdatePref);
                PlayerPrefs.DeleteKey(requereUpdateVersionPref);
            }
            if (OnVersionChecked != null)
            {
                OnVersionChecked(loaded_version);
            }
        }

        private static IEnumerator DownloadVersionGooglePlay()
        {
            string app_id = ConstSettings.GetApplicationAlias();
            // Requests the English store page for the app alias and polls isDone once per frame
            // until it finishes.
            using (WWW loader = new WWW("https://play.google.com/store/apps/details?id=" + app_id + "&hl=en"))
            {
                while (!loader.isDone)
                {
                    yield return null;
                }
                if (String.IsNullOrEmpty(loader.error))
                {
                    // The check time is recorded only after a successful download, so a failed
                    // request leaves the throttle pref unchanged.
                    Utils.SetCurrentTimeToPref(dataLastCheckVersionPref);
                    string pageHTML = loader.text;
                    string div = ">Current Version<";
                    int div_index = pageHTML.IndexOf(div);
                    // Within the slice, the loop skips '>' characters until one is followed by a
                    // digit, then takes the text up to the next '<'. For example, in
                    // </div><span>1.2.3</span> the '>' at 5 is followed by '<' and is skipped. The
                    // '>' at 11 is followed by '1', the end is the '<' at 17, and Substring(12, 5)
                    // gives 1.2.3.
                    if (div_index > 0)
                    {
                        // Takes up to 100 characters after the marker.
                        string versionLine = pageHTML.Substring(div_index + div.Length, Math.Min(100, pageHTML.Length - div_index - div.Length));
                        div_index = versionLine.IndexOf('>');
                        while (div_index >= 0 && div_index < versionLine.Length - 1)
                        {
                            // Yields one frame per '>' examined, spreading the scan across frames.
                            yield return null;
                            if (versionLine[div_index + 1] == '<' || !Char.IsDigit(versionLine[div_index + 1]))
                            {
                                div_index = versionLine.IndexOf('>', div_index + 1);
                            }
                            else
                            {
                                int div_end = versionLine.IndexOf('<', div_index + 1);
                                // If no closing '<' falls inside the 100-character slice, the
                                // version runs to the end of the slice.
                                if (div_end < 0) div_end = versionLine.Length;
                                string version_string = versionLine.Substring(div_index + 1, div_end - div_index - 1);
                                CompareVersion(version_string);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError("Check version on market fail! Error:" + loader.error);
                }
            }
            // Runs after both success and failure, using whatever the prefs now hold.
            ShowCheckResult();
        }
    }
}
