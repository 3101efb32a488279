/*
 * Polls a shared list of keys each frame, skipping frames while a level loads, and passes each key
 * pressed that frame to every OnKeyPressed subscriber; Escape is checked from the start. Adding a
 * handler enables the agent, and removing the last handler or key disables it, which stops Update
 * from polling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL.SceneManagement;

namespace OBTAVEL {

	[AddComponentMenu("")]
	public class KeyListener : AgentObject<KeyListener> {

		public static event Action<KeyCode> OnKeyPressed {
			add {
				CheckAgent();
				on_key_pressed += value;
				if (agent) agent.enabled = true;
			}
			remove {
				on_key_pressed -= value;
				if (on_key_pressed == null && agent) agent.enabled = false;
			}
		}

		private static event Action<KeyCode> on_key_pressed;
		private static List<KeyCode> keys_to_check = new List<KeyCode>() { KeyCode.Escape };

		/// <summary>
		/// on_pressed joins the shared event, so it also receives every other checked key, not only
		/// this one.
		/// </summary>
		public static void AddKey(KeyCode key, Action<KeyCode> on_pressed = null) {
			if(keys_to_check.Count == 0 && agent) if (on_pressed != null || on_key_pressed != null) agent.enabled = true;
			if (!keys_to_check.Contains(key)) keys_to_check.Add(key);
			if (on_pressed != null) OnKeyPressed += on_pressed;
		}

		public static void RemoveKey(KeyCode key) {
			keys_to_check.Remove(key);
			if (keys_to_check.Count == 0 && agent) agent.enabled = false;
		}

		protected void Awake() {
			base.Awake();
			if (on_key_pressed == null) enabled = false;
		}

		protected void Update() {

			if (SceneLoaderBase.IsLoadingLevel()) return;

			for (var i = 0; i < keys_to_check.Count; i++) {
				if (Input.GetKeyDown(keys_to_check[i])) {
					try {
						on_key_pressed.Invoke(keys_to_check[i]);
					} catch (Exception e) {
						Utils.LogException(e, nameof(KeyListener));
					}
				}
			}
		}
	}
}
