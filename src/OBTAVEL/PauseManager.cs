using System;
using UnityEngine;

namespace OBTAVEL {
	/// <summary>
	/// Game pause: time stops (time scale 0) while paused and the previous scale comes back after.
	/// </summary>
	public static class PauseManager {
		public static event Action<bool> OnPause;
		private static bool paused;
		private static float time_scale = 1f;

		public static bool IsPaused() {
			return paused;
		}

		public static void SetPause(bool pause) {
			if (pause == paused) return;
			paused = pause;
			if (pause) {
				time_scale = Time.timeScale;
				Time.timeScale = 0f;
			} else {
				Time.timeScale = time_scale;
			}
			if (OnPause != null) OnPause(pause);
		}

		public static void TogglePause() {
			SetPause(!paused);
		}

		internal static void Reset() {
			paused = false;
		}
	}
}
