using System;
using UnityEngine;

namespace OBTAVEL {
	public static class Utils {
		public static void LogException(Exception e, string where) {
			Debug.LogError(where + ": " + e);
		}

		/// <summary>
		/// True when at least the given days have passed since the time stored under the key;
		/// a key never set (or unreadable) gives if_never_set.
		/// </summary>
		public static bool HasTimePassed(string pref_key, double days, bool if_never_set = true) {
			long ticks;
			if (!long.TryParse(PlayerPrefs.GetString(pref_key, string.Empty), out ticks)) return if_never_set;
			return DateTime.UtcNow - new DateTime(ticks, DateTimeKind.Utc) >= TimeSpan.FromDays(days);
		}

		public static void SetCurrentTimeToPref(string pref_key) {
			PlayerPrefs.SetString(pref_key, DateTime.UtcNow.Ticks.ToString());
		}
	}
}
