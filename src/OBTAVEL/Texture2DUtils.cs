using UnityEngine;
using System;
using System.IO;
using UnityEngine.Rendering;

namespace OBTAVEL {
	/// <summary>
	/// Texture util class
	/// </summary>
	public static class Texture2DUtils {

		/// <summary>
		/// Tries to create new Texture2d from raw data and transform it in Jpeg, Png and EXR formats
		/// </summary>
		/// <param name="path"></param>
		/// <param name="result"></param>
		/// <param name="format"></param>
		/// <returns>true if loaded successfully; otherwise, false.</returns>
		public static bool TryLoad(string path, out Texture2D result, TextureFormat format = TextureFormat.RGBA32) {
			try {
				// The format argument is ignored here; RGBA32 is always passed. A texture
				// reference converts to true when it is not null.
				return result = Create(File.ReadAllBytes(path), TextureFormat.RGBA32);
			} catch (Exception e) {
				Utils.LogException(e, "Read texture");
			}
			result = null;
			return false;
		}

		/// <summary>
		/// Loads from raw data and transform it in Jpeg, Png and EXR formats
		/// </summary>
		/// <param name="data"></param>
		/// <param name="format"></param>
		/// <returns></returns>
		public static Texture2D Create(byte[] data, TextureFormat format = TextureFormat.RGBA32) {
			// The 2x2 size is only a placeholder; LoadImage resizes the texture to the decoded
			// image. Data that is no image gives null.
			Texture2D texture = new Texture2D(2, 2, format, false);
			if (!texture.LoadImage(data)) return null;
			texture.filterMode = FilterMode.Trilinear;
			return texture;
		}

		/// <summary>
		/// Encodes to PNG.
		/// </summary>
		/// <returns>The to PNG.</returns>
		/// <param name="texture">Texture.</param>
		public static byte[] EncodeToPNG(Texture2D texture) {
			return texture.EncodeToPNG();
		}

		/// <summary>
		/// Encodes to JPG.
		/// </summary>
		/// <returns>The to JPG.</returns>
		/// <param name="texture">Texture.</param>
		public static byte[] EncodeToJPG(Texture2D texture) {
			return texture.EncodeToJPG();
		}

		/// <summary>
		/// Failures are logged and not thrown, so the cached icon may simply be missing later.
		/// </summary>
		public static void CacheLikeIconFor(string alias, Texture2D icon) {
			try {
				File.WriteAllBytes(ConstSettings.GetStorageIconPath(alias), EncodeToPNG(icon));
			} catch (Exception e) {
				Utils.LogException(e, "Save Icon.");
			}
		}

		public static bool TryLoadIconFor(string alias, out Sprite result) {
			string path = ConstSettings.GetStorageIconPath(alias);
			if (File.Exists(path)) {
				Texture2D icon_tex;
				if (TryLoad(path, out icon_tex, TextureFormat.RGBA32)) {
					result = Sprite.Create(icon_tex, new Rect(0f, 0f, icon_tex.width, icon_tex.height), new Vector2(0.5f, 0.5f));
					return true;
				} else {
					Debug.LogError("Load icon can't read content alias " + alias);
					try {
						File.Delete(path);
					}
					catch (Exception e) {
						Utils.LogException(e, "Delete corrupted cache");
					}
				}
			}
			result = null;
			return false;
		}
	}
}
