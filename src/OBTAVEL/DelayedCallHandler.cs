using System;
using System.Collections;
using UnityEngine;

namespace OBTAVEL {
	public static class DelayedCallHandler {
		/// <summary>
		/// Calls the action after the delay, counted in real time when unscaled is set (pause does
		/// not hold it), in game time otherwise. Scene loads do not cancel it.
		/// </summary>
		public static Coroutine DelayedCall(Action action, float seconds, bool unscaled) {
			return CoroutineHandler.Start(Call(action, seconds, unscaled), false);
		}

		private static IEnumerator Call(Action action, float seconds, bool unscaled) {
			float end = (unscaled ? Time.unscaledTime : Time.time) + seconds;
			while ((unscaled ? Time.unscaledTime : Time.time) < end) yield return null;
			action();
		}
	}
}
