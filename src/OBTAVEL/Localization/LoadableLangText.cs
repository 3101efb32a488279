/*
 * Loads one language's strings from a Resources text asset and reports them through a callback.
 * GetInstruction runs Read in a single step. It logs any exception as a null result, then always
 * calls on_result with the strings, whether they were read, and the language. Read picks the asset
 * by format, strips a leading byte order mark, and copies a JSON object's string values or an XML
 * element's children into a new LocalizationText.
 */
using System;
using System.Collections;
using System.Xml.Linq;
using Boomlagoon.JSON;
using UnityEngine;

namespace OBTAVEL.Localization {
	/// <summary>
	/// Reads the text of a language from Resources. Single root: the file path_Language holds one
	/// object of strings ({"key": "text"} or &lt;Texts&gt;&lt;Text key="key"&gt;text&lt;/Text&gt;...).
	/// Several roots: the file path holds one such object per language, named after it.
	/// </summary>
	public class LoadableLangText : LoadableObject {
		private readonly string path;
		private readonly TextFormat format;
		private readonly Action<LocalizationText, bool, Languages.Language> on_result;
		private readonly Languages.Language lang;

		public LoadableLangText(string path, TextFormat format, Action<LocalizationText, bool, Languages.Language> on_result, Languages.Language lang) : base(path + "_" + lang) {
			this.path = path;
			this.format = format;
			this.on_result = on_result;
			this.lang = lang;
		}

		public override float progress {
			// Reading takes one step, so progress stays 0 until done and then jumps to 1.
			get { return isDone ? 1f : 0f; }
		}

		protected override IEnumerator GetInstruction() {
			LocalizationText result = null;
			try {
				result = Read();
			} catch (Exception e) {
				Utils.LogException(e, nameof(LoadableLangText));
			}
			on_result(result, result != null, lang);
			yield break;
		}

		private LocalizationText Read() {
			bool several = format == TextFormat.JsonSeveralRoot || format == TextFormat.XmlSeveralRoot;
			TextAsset asset = Resources.Load<TextAsset>(several ? path : identifier);
			if (!asset) return null;
			// Drops a leading byte order mark so both parsers start at the first brace or tag.
			string text = asset.text.TrimStart('\uFEFF');
			LocalizationText result = new LocalizationText();
			if (format == TextFormat.JsonSingleRoot || format == TextFormat.JsonSeveralRoot) {
				JSONObject root = JSONObject.Parse(text);
				// With several roots, the object named by lang.ToString() replaces the root, and a
				// missing one ends in null at the next check.
				if (root != null && several) root = root.GetObject(lang.ToString());
				if (root == null) return null;
				foreach (var pair in root) {
					// Values that are not strings, such as numbers or nested objects, are skipped.
					if (pair.Value.Type == JSONValueType.String) result.strings[pair.Key] = pair.Value.Str;
				}
			} else {
				XElement root = XDocument.Parse(text).Root;
				if (several) root = root.Element(lang.ToString());
				if (root == null) return null;
				foreach (XElement item in root.Elements()) {
					// Every child element counts whatever its tag; a missing key attribute gives a
					// null key.
					result.strings[(string)item.Attribute("key")] = item.Value;
				}
			}
			return result;
		}
	}
}
