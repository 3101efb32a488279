using System;
using UnityEngine;

/// <summary>
/// Languages the game has text for; English is the main one, used when another is missing.
/// </summary>
public static class Languages {
	public enum Language {
		None,
		English,
		Russian
	}

	public static Language GetMainLanguage() {
		return Language.English;
	}

	/// <summary>
	/// The device's language; one the game lacks gives the main language if main_if_unknown is
	/// set, None otherwise.
	/// </summary>
	public static Language DetectLanguage(bool main_if_unknown) {
		Language lang;
		if (Enum.TryParse(Application.systemLanguage.ToString(), out lang) && lang != Language.None) return lang;
		return main_if_unknown ? GetMainLanguage() : Language.None;
	}

	public static Language GetLanguage() {
		return OBTAVEL.LocalizationManager.GetLanguage();
	}
}
