using System.Collections;
using UnityEngine;

namespace OBTAVEL {
	/// <summary>
	/// Runs coroutines for code that has no behaviour of its own.
	/// </summary>
	[AddComponentMenu("")]
	public class CoroutineHandler : AgentObject<CoroutineHandler> {
		private static MonoBehaviour scene_runner;

		/// <summary>
		/// With stop_on_scene_change the routine runs on an object of the current scene and ends
		/// with it; otherwise it runs on the agent, which survives scene loads.
		/// </summary>
		public static Coroutine Start(IEnumerator routine, bool stop_on_scene_change = true) {
			CheckAgent();
			if (!stop_on_scene_change) return agent.StartCoroutine(routine);
			if (!scene_runner) scene_runner = new GameObject(nameof(CoroutineHandler)).AddComponent<SceneRunner>();
			return scene_runner.StartCoroutine(routine);
		}

		public static void Stop(Coroutine routine) {
			if (routine == null) return;
			if (agent) agent.StopCoroutine(routine);
			if (scene_runner) scene_runner.StopCoroutine(routine);
		}

		private class SceneRunner : MonoBehaviour { }
	}
}
