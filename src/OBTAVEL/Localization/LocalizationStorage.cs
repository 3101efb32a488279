using System;
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL.Localization {
	/// <summary>
	/// The chosen language and the sounds kept for it (language_sounds) and for all languages.
	/// </summary>
	public class LocalizationStorage {
		public static event Action<Languages.Language> OnLanguageLoaded;

		public readonly Dictionary<string, AudioClip> language_sounds = new Dictionary<string, AudioClip>();
		public readonly Dictionary<string, AudioClip> nonlanguage_sounds = new Dictionary<string, AudioClip>();
		private Languages.Language loaded_lang = Languages.Language.None;

		/// <summary>
		/// Takes the device's language, or the main one if the game has no text for it.
		/// </summary>
		public void InitLanguage() {
			InitLanguage(Languages.DetectLanguage(true));
		}

		public void InitLanguage(Languages.Language lang) {
			if (lang != loaded_lang) language_sounds.Clear();
			loaded_lang = lang;
			LocalizationManager.InitLanguageText(lang);
			if (OnLanguageLoaded != null) OnLanguageLoaded(lang);
		}

		public Languages.Language GetLoadedLang() {
			return loaded_lang;
		}

		/// <summary>
		/// Keeps the clip under its name.
		/// </summary>
		public void AddSound(AudioClip clip, Dictionary<string, AudioClip> sounds) {
			sounds[clip.name] = clip;
		}

		public bool TryGetSoundLang(string name, out AudioClip clip) {
			return language_sounds.TryGetValue(name, out clip);
		}

		public bool TryGetSoundNonLang(string name, out AudioClip clip) {
			return nonlanguage_sounds.TryGetValue(name, out clip);
		}
	}
}
