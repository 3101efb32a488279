using System;
using System.Collections;
using UnityEngine;
using OBTAVEL.SceneManagement;
using System.Collections.Generic;

namespace OBTAVEL {
	/// <summary>
	/// Loadable object is a factory to create custom corutine what can give progress from 0 to 100 % and bytes to load and current bytes.
	/// All tons can add as offer
	/// </summary>
	public abstract class LoadableObject : ILoadable, ISceneOffer {
		/// <summary>
		/// Load prepared is main flag for a loadable object.
		/// If it is true then at any time called LoadAync or LoadByScene load target only once and return instruction
		/// no depending of flag isDone
		/// </summary>
		public bool loadPrepared = false;

		/// <summary>
		/// Get progress
		/// </summary>
		public abstract float progress {
			get;
		}

		public string identifier { get; protected set; }
		public bool isDone { get; protected set; }

		/// <summary>
		/// Handle corutine instruction
		/// </summary>
		/// <returns>The instruction.</returns>
		protected abstract IEnumerator GetInstruction();
		private static List<LoadableObject> async_load_objects = new List<LoadableObject>();
		protected UnityEngine.Coroutine async_load_coroutine;

		protected ICollection<string> dependent_scenes;

		protected long content_length;

		/// <summary>
		/// Loadable object can get progress from 0 to 100 % and bytes to load and current bytes.
		/// </summary>
		/// <param name="identifier">Identifier. For using this loadable object in corutines how null next error appears.</param>
		public LoadableObject(string identifier) {
			this.identifier = identifier;
		}

		[Obsolete("Method renamed to LoadForNextScene()")]
		public LoadableObject Preload() {
			return LoadForNextScene();
		}

		/// <summary>
		/// Add this object as load fo SceneLoader. So if SceneLoader manager load next scene then this object will load and return progress.
		/// </summary>
		public LoadableObject LoadForNextScene() {
			// Objects already done or already started are not queued again; that case is logged as
			// an error.
			if (!isDone && !loadPrepared) {
				SceneLoaderBase.AddLoadable(this);
			}
			else {
				Debug.LogError(nameof(LoadableObject) + " already loaded, but you try call " + nameof(LoadForNextScene) + "().");
			}
			return this;
		}

		/// <summary>
		/// Load this anytime.
		/// </summary>
		public LoadableObject LoadAsync() {
			if (!isDone && !loadPrepared) {
				// Only one async load runs per identifier; a second object with the same
				// identifier returns without starting.
				for (int i = 0; i < async_load_objects.Count; i++) {
					if (async_load_objects[i].identifier == this.identifier) {
						return this;
					}
				}
				async_load_objects.Add(this);
				async_load_coroutine = CoroutineHandler.Start(GetEnumerator(), false);
			}
			return this;
		}

		/// <summary>
		/// Start LoadAync only if next scene is not traget one.
		/// If next scene is target scene then this object will added as an independent progress if target scene are loaded.
		/// </summary>
		public LoadableObject LoadOnZeroScene() {
			LoadForNextScene();
			// Do not start loading assets for 0 scene in editor mode.
			if (Application.isEditor && !Application.isPlaying || UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex != 0)
				LoadAsync();
			return this;
		}

		/// <summary>
		/// Get bytes to load and current bytes.
		/// If the content size unknown then return just string by default
		/// or override and use custom string like no info
		/// </summary>
		/// <returns>The progress bytes string.</returns>
		public string GetProgressBytesString() {
			// With unknown size, returns an empty string rather than a fraction.
			if (content_length == 0) return string.Empty;
			return BytesToString((long)(content_length * progress), content_length);
		}

		/// <summary>
		/// Logic of corutine.
		/// Started and perform loading if there are not isDone==true and loadPrepared==false
		/// Otherwise wait if we want use this object as async load for next scene.
		/// </summary>
		/// <returns>Instruction for Coroutine</returns>
		public IEnumerator GetEnumerator() {
			// If loading already started elsewhere, this only waits for it, so the work runs once.
			if (loadPrepared) {
				while (!isDone) {
					yield return null;
				}
			} else {
				isDone = false;
				// Set before yielding so a concurrent LoadAsync or scene load joins instead of
				// starting again.
				loadPrepared = true;
				yield return GetInstruction();
				isDone = true;
				for (int i = 0; i < async_load_objects.Count; i++) {
					if (async_load_objects[i].identifier == this.identifier) {
						async_load_objects.RemoveAt(i);
						break;
					}
				}
				async_load_coroutine = null;
			}
		}

		public virtual void Dispose() {
			isDone = true;
			async_load_coroutine = null;
		}

		/// <summary>
		/// Sets that loadable object is necessary for any scene.
		/// </summary>
		public LoadableObject SetNecessaryAll() {
			// An empty set stands for every scene.
			return SetNecessaryFor(new HashSet<string>());
		}

		/// <summary>
		/// Sets that loadable object is necessary for specified scenes.
		/// </summary>
		/// <param name="necessary_for_scenes">List of scenes identifiers</param>
		public LoadableObject SetNecessaryFor(ICollection<string> necessary_for_scenes) {
			if (!isDone) {
				var target = SceneLoaderBase.GetTargetSceneName();
				var current = SceneLoaderBase.GetCurrentSceneName();
				// While a scene change is pending to a matching target, the object is queued at
				// once and any earlier offer is dropped; otherwise it is registered as an offer
				// for later changes.
				if (target != current) {
					if (necessary_for_scenes.Count == 0 || necessary_for_scenes.Contains(target)) {
						SceneLoaderBase.AddLoadable(this);
						if (dependent_scenes != null)
							SceneLoaderBase.RemoveOffer(this);
						dependent_scenes = necessary_for_scenes;
						return this;
					}
				}
				// The offer is added only the first time, since dependent_scenes being non-null
				// marks it as registered.
				if (dependent_scenes == null)
					SceneLoaderBase.AddOffer(this);
				dependent_scenes = necessary_for_scenes;
			}
			return this;
		}

		/// <summary>
		/// Removes from SceneLoader the necessary for any scene.
		/// </summary>
		public LoadableObject ClearNecessaryAll() {
			if (!isDone) {
				SceneLoaderBase.RemoveOffer(this);
				dependent_scenes = null;
			}
			return this;
		}

		public bool IsValidURL() {
			try {
				Uri uri;
				// Only absolute well-formed https URLs count as valid.
				return Uri.TryCreate(identifier, UriKind.Absolute, out uri) && uri.Scheme == Uri.UriSchemeHttps && uri.IsWellFormedOriginalString();
			}
			catch { return false; }
		}

		#region ISceneOffer
		int ISceneOffer.priority { get { return 40; } }
		bool ISceneOffer.IsEmpty() { return false; }
		/// <summary>
		/// Still offered only while not loaded and some scene list is set.
		/// </summary>
		bool ISceneOffer.IsValid() { return !isDone && dependent_scenes != null; }

		OfferReply ISceneOffer.TryShow(string current_scene, string target_scene) {
			if (current_scene != target_scene) {
				if (dependent_scenes.Count == 0 || dependent_scenes.Contains(target_scene))
					SceneLoaderBase.AddLoadable(this);
			}
			// Always Skipped: it only queues itself as a loadable and never shows anything.
			return OfferReply.Skipped;
		}

		ICollection<string> ISceneOffer.ScenesList() {
			return dependent_scenes;
		}

		string ISceneOffer.OfferScene() {
			return null;
		}

		#endregion

		/// <summary>
		/// Stops and disposes the running async load for this identifier, then removes it from the
		/// scene loader too.
		/// </summary>
		public static void AbortLoad(string identifier) {
			if (string.IsNullOrEmpty(identifier)) return;
			for (int i = 0; i < async_load_objects.Count; i++) {
				if (async_load_objects[i].identifier == identifier) {
					CoroutineHandler.Stop(async_load_objects[i].async_load_coroutine);
					async_load_objects[i].Dispose();
					async_load_objects.RemoveAt(i);
					break;
				}
			}
			SceneLoaderBase.RemoveLoadable(identifier);
		}

		public static string BytesToString(long current, long total) {
			// Unit is the floor of log base 1024 of total, at least 0. For example, total
			// 3,145,728 gives v=2, so 1.5 of 3 reads "1.5/3 Mb".
			int v = Mathf.Max(0, Mathf.FloorToInt(Mathf.Log(total, 1024)));
			double one = Math.Pow(1024, v);
			double c = Math.Round(current / one, 2);
			double t = Math.Round(total / one, 2);
			string unit;
			switch (v) {
				// Powers above 3, and a total of 0, fall back to bytes.
				default: unit = "b"; break;
				case 1: unit = "Kb"; break;
				case 2: unit = "Mb"; break;
				case 3: unit = "Gb"; break;
			}
			return $"{c}/{t} {unit}";
		}

		public class LoadableEnumerator : LoadableObject {
			readonly IEnumerator instruction;
			public LoadableEnumerator(IEnumerator instruction, string identifier) : base(identifier) {
				this.instruction = instruction;
			}
			public override float progress {
				// The inner enumerator has no real progress, so this cycles from 0 to 1 every
				// second.
				get { return Mathf.Repeat(Time.time, 1); }
			}
			protected override IEnumerator GetInstruction() {
				return instruction;
			}
		}
	}
}
