// Stand-in for Unity's Resources, TextAsset and AudioClip: assets read from the folder Resources/ at the top of the repository, prefabs registered by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly List<(string path, GameObject prefab)> s_Prefabs = new List<(string, GameObject)>();
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static string s_Root;

		// The folder from OBTAVEL_RESOURCES, else the Resources folder beside Game.csproj above the program, the working directory or this source file.
		static string Root
		{
			get
			{
				if (s_Root != null) return s_Root;
				s_Root = Environment.GetEnvironmentVariable("OBTAVEL_RESOURCES");
				foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), SourceDir() })
					for (var d = new DirectoryInfo(start); string.IsNullOrEmpty(s_Root) && d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "Resources")) && File.Exists(Path.Combine(d.FullName, "Game.csproj")))
							s_Root = Path.Combine(d.FullName, "Resources");
				return s_Root = s_Root ?? "";
			}
		}

		static string SourceDir([CallerFilePath] string file = "") { return Path.GetDirectoryName(file); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) { return Assets(path, false, systemTypeInstance).FirstOrDefault(); }
		public static T[] LoadAll<T>(string path) where T : Object { return Assets(path, true, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path) { return Assets(path, true, typeof(Object)).ToArray(); }
		public static T GetBuiltinResource<T>(string path) where T : Object { return (T)GetBuiltinResource(typeof(T), path); }
		public static Object GetBuiltinResource(Type type, string path)
		{
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = Path.GetFileNameWithoutExtension(path);
			return o;
		}

		static IEnumerable<Object> Assets(string path, bool folder, Type type)
		{
			path = path.Replace('\\', '/').Trim('/');
			foreach (var (p, go) in s_Prefabs)
				if (go && (folder ? path == "" || p.StartsWith(path + "/") : p == path))
				{
					Object a = typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
					if (type.IsInstanceOfType(a)) yield return a;
				}
			var dir = Path.Combine(Root, folder ? path : Path.GetDirectoryName(path));
			if (Root == "" || !Directory.Exists(dir)) yield break;
			var files = folder ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
				: Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)).ToArray();
			Array.Sort(files, StringComparer.Ordinal);
			foreach (var f in files)
			{
				if (f.EndsWith(".meta")) continue;
				var a = LoadFile(f);
				if (type.IsInstanceOfType(a)) yield return a;
			}
		}

		static Object LoadFile(string file)
		{
			if (s_Cache.TryGetValue(file, out var o) && o) return o;
			var bytes = File.ReadAllBytes(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".wav": case ".mp3": case ".ogg": o = new AudioClip(bytes); break;
				case ".png": case ".jpg": case ".jpeg": var t = new Texture2D(2, 2); t.LoadImage(bytes); o = t; break;
				default: o = new TextAsset(bytes); break;
			}
			o.name = Path.GetFileNameWithoutExtension(file);
			return s_Cache[file] = o;
		}

		internal static void ResetStatics() { s_Cache.Clear(); s_Root = null; }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		// Decoded as UTF-8 with a byte order mark kept as its first character.
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
		public byte[] bytes { get { return m_Bytes; } }
		public override string ToString() { return text; }
	}

	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency == 0 ? 0f : (float)samples / frequency; } }

		AudioClip() { }
		// Reads the format and the size of the samples from a WAV header; other data gives a clip of no length.
		internal AudioClip(byte[] b)
		{
			if (b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE") return;
			int bits = 16;
			for (int i = 12; i + 8 <= b.Length; )
			{
				string id = Encoding.ASCII.GetString(b, i, 4);
				int size = BitConverter.ToInt32(b, i + 4);
				if (id == "fmt ") { channels = BitConverter.ToInt16(b, i + 10); frequency = BitConverter.ToInt32(b, i + 12); bits = BitConverter.ToInt16(b, i + 22); }
				else if (id == "data" && channels > 0 && bits > 0) samples = size / (channels * (bits / 8));
				i += 8 + size + (size & 1);
			}
		}
	}
}
