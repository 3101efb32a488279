using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Launches the example's scenes in a fresh world with its own saved data, and finds and clicks
/// what the player sees.
/// </summary>
static class FrameworkWorld
{
	public static string Scene { get { return SceneManager.GetActiveScene().name; } }

	/// <summary>
	/// A new device (settings may change it) with empty PlayerPrefs, launched on the scene.
	/// </summary>
	public static void Launch(string scene, Action device = null)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.Reset();
		Example.Scenes.Register();
		Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "obtavel-tests", Guid.NewGuid().ToString("N"));
		device?.Invoke();
		Relaunch(scene);
	}

	/// <summary>
	/// The program started again on the same device and data.
	/// </summary>
	public static void Relaunch(string scene)
	{
		Host.Start(scene);
		Host.Step();
	}

	/// <summary>
	/// The active object whose path ends with the given one ("Panel_PauseObj/ButtonMenu"), or null.
	/// </summary>
	public static GameObject Find(string path)
	{
		return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
			.FirstOrDefault(go => ("/" + PathOf(go.transform)).EndsWith("/" + path));
	}

	static string PathOf(Transform t)
	{
		return t.parent ? PathOf(t.parent) + "/" + t.name : t.name;
	}

	public static void Click(string path)
	{
		var go = Find(path);
		if (!go)
			throw new ArgumentException("no active " + path);
		Host.Click(go);
		Host.Step();
	}

	/// <summary>
	/// Frames until the condition holds, giving outside work (a download) a moment each frame,
	/// for at most ten seconds.
	/// </summary>
	public static bool RunUntil(Func<bool> done)
	{
		var end = DateTime.UtcNow.AddSeconds(10);
		while (!done())
		{
			if (DateTime.UtcNow > end)
				return false;
			Host.Step();
			Thread.Sleep(2);
		}
		return true;
	}

	/// <summary>
	/// A UI object under the parent.
	/// </summary>
	public static GameObject Ui(string name, GameObject parent = null)
	{
		var go = new GameObject(name, typeof(RectTransform));
		if (parent)
			go.transform.SetParent(parent.transform, false);
		return go;
	}
}
