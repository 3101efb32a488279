using System;
using System.IO;
using UnityEngine;

namespace OBTAVEL {
	public static class ConstSettings {
		public static uint GetVersionNumber() {
			return GetVersionNumber(Application.version);
		}

		/// <summary>
		/// "a.b[.c[.d]]" as aabbccdd (each part below 100), so newer versions give bigger numbers;
		/// 0 when the text is no such version.
		/// </summary>
		public static uint GetVersionNumber(string version) {
			Version parsed;
			if (version == null || !Version.TryParse(version.Contains(".") ? version : version + ".0", out parsed)) return 0;
			return (uint)(parsed.Major * 1000000 + parsed.Minor * 10000 + Math.Max(parsed.Build, 0) * 100 + Math.Max(parsed.Revision, 0));
		}

		public static string GetApplicationAlias() {
			return Application.identifier;
		}

		public static string GetApplicationMarketURL() {
			return "market://details?id=" + GetApplicationAlias();
		}

		public static string GetStorageIconPath(string alias) {
			return Path.Combine(Application.persistentDataPath, alias + "_icon.png");
		}
	}
}
