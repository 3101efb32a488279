// Stand-in for Unity's Application, Screen and Debug: device facts set by the host (Host.Platform, ...), OpenURL and Quit recorded, logs to stderr.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get { return Host.Platform; } }
		public static string version { get { return Host.Version; } }
		public static string identifier { get { return Host.Identifier; } }
		public static string productName { get { return Host.ProductName; } }
		// The folder exists, as the device's does.
		public static string persistentDataPath { get { System.IO.Directory.CreateDirectory(Host.PersistentDataPath); return Host.PersistentDataPath; } }
		public static NetworkReachability internetReachability { get { return Host.InternetReachability; } }
		public static SystemLanguage systemLanguage { get { return Host.SystemLanguage; } }
		/// <summary>
		/// isEditor is always false and isPlaying always true in this stub; in Unity both depend on
		/// where and whether the game runs.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Starts at 0 and changes nothing here; Unity starts it at -1 and caps the frame rate with
		/// it.
		/// </summary>
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
		public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
		public static void Quit() { Host.QuitCalled = true; }
	}

	public static class Screen
	{
		public static int width { get { return Host.ScreenWidth; } }
		public static int height { get { return Host.ScreenHeight; } }
		public static float dpi { get { return Host.Dpi; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Debug
	{
		public static void Log(object message) { if (Host.Verbose) Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { if (Host.Verbose) Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message)
		{
			Host.Errors.Add(message?.ToString());
			Console.Error.WriteLine("Error: " + message);
		}
		public static void LogException(Exception exception) { LogError(exception); }
	}

	public enum RuntimePlatform { Android = 11 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	public enum SystemLanguage { English = 10, French = 14, Russian = 30 }
}
