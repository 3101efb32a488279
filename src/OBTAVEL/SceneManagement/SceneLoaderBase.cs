using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBTAVEL.SceneManagement {
	/// <summary>
	/// Classes marked with it are created and added as scene offers at launch.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class InitializeSceneOfferAttribute : Attribute {
	}

	/// <summary>
	/// Switches scenes: fade out, offers asked in priority order (one may show its own scene
	/// first), loadables loaded, scene loaded, fade in.
	/// </summary>
	public class SceneLoaderBase {
		private const float fade_duration = 0.3f;
		private static readonly List<ILoadable> loadables = new List<ILoadable>();
		private static readonly List<ISceneOffer> offers = new List<ISceneOffer>();
		private static string target_scene;
		private static bool loading;

		public static bool IsLoadingLevel() {
			return loading;
		}

		public static string GetCurrentSceneName() {
			return SceneManager.GetActiveScene().name;
		}

		/// <summary>
		/// The scene being switched to; while an offer scene is shown, the scene that waits behind
		/// it. Otherwise the current scene.
		/// </summary>
		public static string GetTargetSceneName() {
			return target_scene ?? GetCurrentSceneName();
		}

		public static void SwitchToScene(string scene_name, TransitionMethod method = TransitionMethod.Default) {
			if (loading) return;
			loading = true;
			target_scene = scene_name;
			CoroutineHandler.Start(Switch(scene_name, method == TransitionMethod.None ? 0f : fade_duration), false);
		}

		private static IEnumerator Switch(string scene_name, float fade) {
			yield return ServiceFade.Fade(true, fade);
			string current = GetCurrentSceneName();
			string to_load = scene_name;
			offers.Sort((a, b) => b.priority.CompareTo(a.priority));
			foreach (ISceneOffer offer in offers.ToArray()) {
				if (offer.IsEmpty() || !offer.IsValid()) continue;
				OfferReply reply = OfferReply.Skipped;
				try {
					reply = offer.TryShow(current, scene_name);
				} catch (Exception e) {
					Utils.LogException(e, nameof(SceneLoaderBase));
				}
				if (reply == OfferReply.Skipped) continue;
				if (!string.IsNullOrEmpty(offer.OfferScene())) to_load = offer.OfferScene();
				break;
			}
			bool offer_shown = to_load != scene_name;
			if (!offer_shown) {
				for (int i = 0; i < loadables.Count; i++) {
					IEnumerator step = loadables[i].GetEnumerator();
					while (true) {
						try {
							if (!step.MoveNext()) break;
						} catch (Exception e) {
							Utils.LogException(e, loadables[i].identifier);
							break;
						}
						yield return step.Current;
					}
				}
				loadables.Clear();
			}
			yield return SceneManager.LoadSceneAsync(to_load);
			if (!offer_shown) target_scene = null;
			yield return ServiceFade.Fade(false, fade);
			loading = false;
		}

		/// <summary>
		/// Loaded with the next scene switch (not before an offer scene).
		/// </summary>
		public static void AddLoadable(ILoadable loadable) {
			if (!loadables.Contains(loadable)) loadables.Add(loadable);
		}

		public static void RemoveLoadable(string identifier) {
			loadables.RemoveAll(l => l.identifier == identifier);
		}

		public static void AddOffer(ISceneOffer offer) {
			if (!offers.Contains(offer)) offers.Add(offer);
		}

		public static void RemoveOffer(ISceneOffer offer) {
			offers.Remove(offer);
		}

		public static T FindOffer<T>() where T : class {
			return offers.OfType<T>().FirstOrDefault();
		}

		internal static void Reset() {
			loadables.Clear();
			offers.Clear();
			target_scene = null;
			loading = false;
		}
	}
}
