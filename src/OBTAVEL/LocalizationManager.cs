using System;
using System.Xml.Serialization;
using UnityEngine;
using Boomlagoon.JSON;
using OBTAVEL.Localization;
using LD = Languages;

namespace OBTAVEL {
	public static class LocalizationManager {

		internal const string log_prefix = "LocalizationManager: ";

		public static LocalizationText localization_text { get; private set; }
		public static LocalizationStorage storage { get; private set; }
		/// Get language for text, not sounds. Text can be loaded like base or differ language than sounds
		public static Languages.Language loaded_text_lang {
			get { return localization_text != null ? localization_text.loaded_lang : Languages.Language.None; }
		}
		public static event Action<Languages.Language> OnLanguageLoaded {
			add { LocalizationStorage.OnLanguageLoaded += value; }
			remove { LocalizationStorage.OnLanguageLoaded -= value; }
		}

		public static void Initialize(LocalizationStorage storage_handler, LD.Language target = LD.Language.None) {
			storage = storage_handler;
			if (target == Languages.Language.None) {
				storage.InitLanguage();
			} else {
				storage.InitLanguage(target);
			}
		}

		/// <summary>
		/// Gets or sets a language value of the LocalizeManager. Null behavior dependent to selected Initialize().
		/// </summary>
		/// <value>The language.</value>
		public static void SetLanguage(Languages.Language lang) {
			storage.InitLanguage(lang);
		}

		public static Languages.Language GetLanguage() {
			return storage == null ? Languages.DetectLanguage(false) : storage.GetLoadedLang();
		}

		#region Localization sound and language

		public static void InitLanguageText(Languages.Language lang) {
			if (OBTAVELSettings.settings.locale_text_format == TextFormat.NotUsed) return;
			// Skips reloading when the requested text language is already loaded.
			if (localization_text != null && localization_text.loaded_lang == lang) return;
			new LoadableLangText(OBTAVELSettings.settings.localized_text_path,
				OBTAVELSettings.settings.locale_text_format, ResultLoadTextHandler, lang).LoadOnZeroScene();
		}

		private static void ResultLoadTextHandler(LocalizationText result, bool successfully, Languages.Language lang) {
			if (successfully) {
				localization_text = result;
				localization_text.loaded_lang = lang;
			} else {
				var mainLang = Languages.GetMainLanguage();
				// On failure it falls back once to the main language; the check stops endless
				// retries when that one fails too.
				if (lang != mainLang) {
					InitLanguageText(mainLang);
				}
				Debug.LogWarning(log_prefix + "Text file for " + lang + " not found !");
			}
		}

		public static string GetString(string key, string defValue) {
			if (localization_text == null) {
				return defValue;
			}
			// Missing keys return defValue, and so does not yet loaded text.
			return localization_text[key, defValue];
		}

		/// <summary>
		/// Gets the string from language file
		/// </summary>
		/// <returns>The string found by key</returns>
		/// <param name="key">Key.</param>
		public static string GetString(string key) {
			if (localization_text == null) {
				if (OBTAVELSettings.settings.locale_text_format == TextFormat.NotUsed) {
					Debug.LogError(log_prefix + "Localization Text format is not selected! You can select format in Window/OBTAVELSettings/Resource. Impossible to get a string [" + key + "].");
				} else {
					Debug.LogError(log_prefix + "Impossible to get a string [" + key + "]. LocalizationText is empty now!");
				}
				// This placeholder makes missing text visible on screen instead of being blank.
				return "####";
				
			}
			// Missing keys return an empty string here.
			return localization_text[key, ""];
		}

		/// <summary>
		/// Returns string file format
		/// </summary>
		public static string FileExtension(this TextFormat format) {
			switch (format) {
				case TextFormat.JsonSingleRoot:
				case TextFormat.JsonSeveralRoot:
					return ".json";
				case TextFormat.XmlSingleRoot:
				case TextFormat.XmlSeveralRoot:
					return ".xml";
			}
			// NotUsed and unknown formats have no extension.
			return string.Empty;
		}

		/// <summary>
		/// Adds sound to storage. Identifier is the fileName.
		/// </summary>
		/// <param name="clip">Clip.</param>
		/// <param name="multilanguage">If set to <c>true</c> <c>multilanguage</c>.</param>
		public static void AddSound(AudioClip clip, bool multilanguage) {
			storage.AddSound(clip, multilanguage ? storage.language_sounds : storage.nonlanguage_sounds);
		}

		/// <summary>
		/// Gets the sound from storage
		/// </summary>
		/// <returns>The sound.</returns>
		/// <param name="name">Name of file sound's.</param>
		public static AudioClip GetSound(string name) {
			if (storage == null) {
				Debug.LogError(log_prefix + "storage is not initialized!");
				return null;
			}
			AudioClip clip;
			// Language-specific sounds take priority over language-neutral ones with the same
			// name.
			if (storage.TryGetSoundLang(name, out clip)) {
				return clip;
			} else if (storage.TryGetSoundNonLang(name, out clip)) {
				return clip;
			} else {
				Debug.LogError(log_prefix + "Sound " + "[" + name + "]" + " not found!");
				return null;
			}
		}

		[Obsolete("Use AddSound instead", true)]
		public static void LoadSoundByName(string name, bool multilanguage, string folder, string path = "Sounds/") { }

		#endregion
	}
}
