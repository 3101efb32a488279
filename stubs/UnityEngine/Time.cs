// Stand-in for Unity's Time: game time advanced by the frame loop (scaled by timeScale) and unscaled time.
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time, s_Unscaled;
		static float s_TimeScale = 1f;

		public static float time { get { return (float)s_Time; } }
		public static float unscaledTime { get { return (float)s_Unscaled; } }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value < 0 ? 0 : value; } }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			// deltaTime is not capped here, whereas Unity limits it to Time.maximumDeltaTime.
			deltaTime = dt * s_TimeScale;
			s_Time += deltaTime;
			s_Unscaled += dt;
		}

		internal static void ResetStatics()
		{
			s_Time = s_Unscaled = 0;
			s_TimeScale = 1f;
			deltaTime = unscaledDeltaTime = 0f;
			frameCount = 0;
		}
	}
}
