// Stand-in for Unity's Texture, Texture2D and Sprite: RGBA32 pixels in memory, decoded by StbImageSharp and encoded by StbImageWriteSharp.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 = 4 }
	public enum FilterMode { Trilinear = 2 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		byte[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width; this.height = height;
			m_Pixels = new byte[width * height * 4];
		}

		// On data that is no image the texture is left as it was and false is returned.
		public bool LoadImage(byte[] data)
		{
			try
			{
				var img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
				width = img.Width; height = img.Height; m_Pixels = img.Data;
				return true;
			}
			catch (Exception) { return false; }
		}

		public byte[] EncodeToPNG()
		{
			var ms = new MemoryStream();
			new ImageWriter().WritePng(m_Pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
			return ms.ToArray();
		}

		public byte[] EncodeToJPG(int quality = 75)
		{
			var ms = new MemoryStream();
			new ImageWriter().WriteJpg(m_Pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms, quality);
			return ms.ToArray();
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}
}
