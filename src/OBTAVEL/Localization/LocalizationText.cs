using System.Collections.Generic;

namespace OBTAVEL.Localization {
	/// <summary>
	/// The strings of one language by key.
	/// </summary>
	public class LocalizationText {
		public Languages.Language loaded_lang;
		internal readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		public string this[string key, string def_value] {
			get {
				string value;
				return strings.TryGetValue(key, out value) ? value : def_value;
			}
		}
	}
}
