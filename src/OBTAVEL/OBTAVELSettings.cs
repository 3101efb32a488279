namespace OBTAVEL {
	/// <summary>
	/// The framework's settings. The text file is read from Resources: localized_text_path
	/// itself for the several-root formats, localized_text_path + "_" + language otherwise.
	/// </summary>
	public class OBTAVELSettings {
		public static readonly OBTAVELSettings settings = new OBTAVELSettings();

		public TextFormat locale_text_format = TextFormat.JsonSeveralRoot;
		public string localized_text_path = "Localization/Text";
	}
}
