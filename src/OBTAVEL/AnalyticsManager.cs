using UnityEngine;

namespace OBTAVEL {
	/// <summary>
	/// Analytics without a service: events go to the log.
	/// </summary>
	public static class AnalyticsManager {
		public static void LogEvent(AnalyticsEvents analytics_event, string value) {
			Debug.Log("Analytics " + analytics_event + ": " + value);
		}

		public static void Log(AnalyticsEvents analytics_event, string value) {
			LogEvent(analytics_event, value);
		}
	}
}
