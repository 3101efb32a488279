// Stand-in for Unity's Input: keys, mouse and touches of the current frame, as the host queued them (Host.PressKey, SetMouse, Touch).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static readonly List<KeyCode> s_QueuedKeys = new List<KeyCode>();
		internal static readonly Queue<(Vector3, bool)> s_QueuedMouse = new Queue<(Vector3, bool)>();
		internal static readonly List<Vector2> s_QueuedTouches = new List<Vector2>();
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		static bool s_Mouse, s_MouseDown, s_MouseUp;
		static Touch[] s_Touches = new Touch[0];

		public static bool GetKeyDown(KeyCode key) { return s_Held.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked here; any other button reads false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_Mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

		// A pressed key is down for one frame; a touch begins one frame and ends the next.
		internal static void NextFrame()
		{
			s_Held = new HashSet<KeyCode>(s_QueuedKeys);
			s_QueuedKeys.Clear();
			s_MouseDown = s_MouseUp = false;
			if (s_QueuedMouse.Count > 0)
			{
				var (pos, pressed) = s_QueuedMouse.Dequeue();
				mousePosition = pos;
				s_MouseDown = pressed && !s_Mouse;
				s_MouseUp = !pressed && s_Mouse;
				s_Mouse = pressed;
			}
			var list = new List<Touch>();
			foreach (var t in s_Touches) if (t.phase == TouchPhase.Began) list.Add(new Touch { position = t.position, phase = TouchPhase.Ended });
			foreach (var p in s_QueuedTouches) list.Add(new Touch { position = p, phase = TouchPhase.Began });
			s_QueuedTouches.Clear();
			s_Touches = list.ToArray();
		}

		internal static void ResetStatics()
		{
			s_QueuedKeys.Clear(); s_QueuedMouse.Clear(); s_QueuedTouches.Clear();
			s_Held.Clear();
			s_Mouse = s_MouseDown = s_MouseUp = false;
			s_Touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase { Began = 0, Ended = 3 }

	public enum KeyCode { Escape = 27, B = 98, Q = 113, U = 117, V = 118, X = 120 }
}
