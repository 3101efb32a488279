// Stand-in for the engine's player and its frame loop, with the host's controls: scenes, prefabs, launch, frames, input and device settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Host
	{
		internal static readonly List<(string name, Action build)> s_Scenes = new List<(string, Action)>();
		internal static readonly List<(AsyncOperation op, int index)> s_Loads = new List<(AsyncOperation, int)>();
		internal static readonly List<(Object obj, double time)> s_Destroys = new List<(Object, double)>();
		internal static readonly List<Component> s_Pending = new List<Component>();
		internal static int s_Defer, s_ActiveScene = -1;

		// Device and player settings the host may change; Reset puts them back.
		public static RuntimePlatform Platform { get; set; }
		public static string Version { get; set; }
		public static string Identifier { get; set; }
		public static string ProductName { get; set; }
		static string s_DataPath;
		// Where PlayerPrefs keeps its file; changing it makes PlayerPrefs read from the new place.
		public static string PersistentDataPath { get { return s_DataPath; } set { s_DataPath = value; PlayerPrefs.ResetStatics(); } }
		public static NetworkReachability InternetReachability { get; set; }
		public static SystemLanguage SystemLanguage { get; set; }
		public static int ScreenWidth { get; set; }
		public static int ScreenHeight { get; set; }
		public static float Dpi { get; set; }
		public static bool Verbose { get; set; }
		// What the program did: URLs opened, Quit called, errors logged (cleared by Start).
		public static List<string> OpenedUrls { get; } = new List<string>();
		public static bool QuitCalled { get; set; }
		public static List<string> Errors { get; } = new List<string>();

		static readonly bool s_Defaults = Defaults();

		// Forgets everything: objects, prefabs, scenes and settings.
		public static void Reset()
		{
			Clear();
			foreach (var go in GameObject.s_All) go.m_Destroyed = true;
			GameObject.s_All.Clear();
			Resources.s_Prefabs.Clear();
			s_Scenes.Clear();
			Defaults();
		}

		static bool Defaults()
		{
			Platform = RuntimePlatform.Android;
			Version = "1.0";
			Identifier = "com.obtavel.game";
			ProductName = "OBTAVEL";
			var data = Environment.GetEnvironmentVariable("OBTAVEL_DATA_PATH");
			PersistentDataPath = string.IsNullOrEmpty(data) ? Path.Combine(Path.GetTempPath(), "obtavel-data") : data;
			InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			SystemLanguage language;
			SystemLanguage = Enum.TryParse(Environment.GetEnvironmentVariable("OBTAVEL_LANGUAGE"), out language) ? language : SystemLanguage.English;
			ScreenWidth = 1080;
			ScreenHeight = 1920;
			Dpi = 420f;
			Verbose = Environment.GetEnvironmentVariable("OBTAVEL_QUIET") == null;
			return true;
		}

		public static void RegisterScene(string name, Action build) { s_Scenes.Add((name, build)); }

		// A prefab: an asset outside every scene, never awake or updated, unseen by Find.
		public static GameObject NewPrefab(string name) { return new GameObject(name) { m_Asset = true }; }

		public static void RegisterPrefab(string resourcesPath, GameObject prefab)
		{
			prefab.transform.root.gameObject.m_Asset = true;
			Resources.s_Prefabs.Add((resourcesPath.Replace('\\', '/').Trim('/'), prefab));
		}

		// Launches the program afresh: a new world (registrations kept), PlayerPrefs read again, start-up methods run, the first scene loaded.
		public static void Start(string firstScene)
		{
			Clear();
			int index = s_Scenes.FindIndex(s => s.name == firstScene);
			if (index < 0) throw new ArgumentException("Unknown scene " + firstScene);
			var methods = StartMethods();
			foreach (var (m, type) in methods) if (type == RuntimeInitializeLoadType.BeforeSceneLoad) Run(m);
			LoadNow(index);
			foreach (var (m, type) in methods) if (type == RuntimeInitializeLoadType.AfterSceneLoad) Run(m);
		}

		static void Run(MethodInfo m)
		{
			try { m.Invoke(null, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		// Every static method marked [RuntimeInitializeOnLoadMethod] in the loaded assemblies and those they reference.
		static List<(MethodInfo, RuntimeInitializeLoadType)> StartMethods()
		{
			var assemblies = AppDomain.CurrentDomain.GetAssemblies().ToList();
			foreach (var a in assemblies.ToArray())
				foreach (var r in a.GetReferencedAssemblies())
					try { var l = Assembly.Load(r); if (!assemblies.Contains(l)) assemblies.Add(l); } catch (Exception) { }
			var list = new List<(MethodInfo, RuntimeInitializeLoadType)>();
			foreach (var a in assemblies)
			{
				if (a.IsDynamic || a.FullName.StartsWith("System") || a.FullName.StartsWith("Microsoft") || a.FullName.StartsWith("xunit")) continue;
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (var t in types)
					foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() is RuntimeInitializeOnLoadMethodAttribute at && m.GetParameters().Length == 0)
							list.Add((m, at.loadType));
			}
			return list;
		}

		// Drops every object but the prefabs, and every piece of state the stand-ins keep (their static ResetStatics methods).
		static void Clear()
		{
			// The old world ends as a quitting program's does: OnDisable and OnDestroy on what lives.
			foreach (var go in GameObject.s_All.ToArray())
				if (go && !go.IsAsset && go.transform.m_Parent == null) Object.DestroyNow(go);
			foreach (var go in GameObject.s_All)
				if (!go.IsAsset) { go.m_Destroyed = true; foreach (var c in go.m_Components) c.m_Destroyed = true; }
			GameObject.s_All.RemoveAll(go => go.m_Destroyed);
			Component.s_Life.Clear();
			Coroutine.s_All.Clear();
			MonoBehaviour.s_Calls.Clear();
			s_Loads.Clear(); s_Destroys.Clear(); s_Pending.Clear();
			s_Defer = 0; s_ActiveScene = -1;
			OpenedUrls.Clear(); Errors.Clear(); QuitCalled = false;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			foreach (var t in typeof(Host).Assembly.GetTypes())
			{
				var m = t.ContainsGenericParameters ? null : t.GetMethod("ResetStatics", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				m?.Invoke(null, null);
			}
		}

		// Runs Awake/OnEnable of the components added while a scene was built or an object cloned.
		internal static void FlushDeferred()
		{
			if (s_Defer > 0 || s_Pending.Count == 0) return;
			var list = s_Pending.ToArray();
			s_Pending.Clear();
			foreach (var c in list) c.m_Pending = false;
			foreach (var c in list) c.Refresh();
		}

		static void LoadNow(int index)
		{
			foreach (var go in GameObject.s_All.ToArray())
				if (go && !go.IsAsset && go.transform.m_Parent == null && !go.m_DontDestroy) Object.DestroyNow(go);
			s_ActiveScene = index;
			s_Defer++;
			try { s_Scenes[index].build(); }
			finally { s_Defer--; FlushDeferred(); }
		}

		// One frame: input, Start, physics, Update, coroutines and Invokes, LateUpdate, end-of-frame coroutines, destroys, scene loads.
		public static void Step(float deltaTime = 1f / 30f)
		{
			Time.Advance(deltaTime);
			Input.NextFrame();
			foreach (var c in Component.s_Life.ToArray())
				if (c.m_OnEnabled && !c.m_Destroyed && !c.m_Started) { c.m_Started = true; c.Message("Start"); }
			Physics.Simulate(Time.deltaTime);
			var live = Component.s_Life.ToArray();
			foreach (var c in live) if (c.m_OnEnabled && c.m_Started && !c.m_Destroyed) c.Message("Update");
			Coroutine.RunAll(false);
			MonoBehaviour.RunCalls();
			foreach (var c in live) if (c.m_OnEnabled && c.m_Started && !c.m_Destroyed) c.Message("LateUpdate");
			Coroutine.RunAll(true);
			for (int i = 0; i < s_Destroys.Count; i++)
				if (s_Destroys[i].time <= Time.s_Time + 1e-6) { var o = s_Destroys[i].obj; s_Destroys.RemoveAt(i--); Object.DestroyNow(o); }
			foreach (var (op, index) in s_Loads.ToArray())
			{
				s_Loads.Remove((op, index));
				LoadNow(index);
				op.Complete();
			}
			Component.s_Life.RemoveAll(c => c.m_Destroyed);
			GameObject.s_All.RemoveAll(go => go.m_Destroyed);
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds * 30f - 1e-4); n > 0; n--) Step();
		}

		public static void PressKey(KeyCode key) { Input.s_QueuedKeys.Add(key); }
		public static void SetMouse(Vector3 screenPos, bool pressed) { Input.s_QueuedMouse.Enqueue((screenPos, pressed)); }
		public static void Touch(Vector2 screenPos) { Input.s_QueuedTouches.Add(screenPos); }
	}
}
