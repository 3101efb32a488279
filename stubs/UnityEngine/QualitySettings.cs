// Stand-in for Unity's QualitySettings, Gizmos and GUI: the quality level is kept; gizmo and GUI drawing does nothing.
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static string[] names { get { return new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" }; } }
		static int s_Level = 2;
		static void ResetStatics() { s_Level = 2; }
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { s_Level = Mathf.Clamp(index, 0, names.Length - 1); }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class GUI
	{
		public static Color color { get; set; }
		public static bool Button(Rect position, string text) { return false; }
	}
}
