using System;
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL {
	[AddComponentMenu("")]
	public class NextFrameCall : AgentObject<NextFrameCall> {

		private static Queue<Action> _executionQueue = new Queue<Action>(16);

		void Update() {
			// The lock lets other threads enqueue safely; actions run on Unity's main thread in
			// Update. Only the actions queued before the drain run; ones added meanwhile wait a frame.
			lock (_executionQueue) {
				for (int count = _executionQueue.Count; count > 0; count--) {
					// A failing action is logged and the rest of the queue still runs.
					try { _executionQueue.Dequeue().Invoke(); } catch (Exception e) { Utils.LogException(e, "NextFramecall"); }
				}
			}
		}

		public static void Add(Action action) {
			if (HandleEditor(action))
				return;
			CheckAgent();
			lock (_executionQueue) {
				_executionQueue.Enqueue(action);
			}
		}


		/// <summary>
		/// Skips an action already queued. Delegates compare by target and method, so a repeated
		/// PlayerPrefs.Save is queued once.
		/// </summary>
		public static void AddOneTimeCall(Action action) {
			if (HandleEditor(action))
				return;
			lock (_executionQueue) {
				if (!Contains(action)) {
					CheckAgent();
					_executionQueue.Enqueue(action);
				}
			}
		}

		public static void SavePrefs() {
			AddOneTimeCall(PlayerPrefs.Save);
		}

		/// <summary>
		/// Reads without the lock, so callers off the main thread should hold it.
		/// </summary>
		public static bool Contains(Action action) {
			return _executionQueue.Contains(action);
		}

		static bool HandleEditor(Action action) {
			return false;
		}
	}
}
