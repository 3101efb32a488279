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
		public static Object Load(string path, Type systemTypeInstance) { return Assets(path, false, systemTypeInstance).FirstOrDefault(); }
		public static T[] LoadAll<T>(string path) where T : Object { return Assets(path, true, typeof(T)).Cast<T>().ToArray(); }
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
				if (go && (folder ? p.StartsWith(path + "/") : p == path) && type.IsInstanceOfType(go)) yield return go;
			// Files hold text and sounds only, never what a folder is loaded for (prefabs).
			var dir = Path.Combine(Root, Path.GetDirectoryName(path));
			if (folder || Root == "" || !Directory.Exists(dir)) yield break;
			foreach (var f in Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)))
			{
				var a = LoadFile(f);
				if (type.IsInstanceOfType(a)) yield return a;
			}
		}

		static Object LoadFile(string file)
		{
			if (s_Cache.TryGetValue(file, out var o) && o) return o;
			var bytes = File.ReadAllBytes(file);
			o = file.EndsWith(".wav") ? new AudioClip(bytes) : new TextAsset(bytes);
			o.name = Path.GetFileNameWithoutExtension(file);
			return s_Cache[file] = o;
		}

		internal static void ResetStatics() { s_Cache.Clear(); s_Root = null; }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		// Decoded as UTF-8 with a byte order mark kept as its first character.
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
	}

	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency == 0 ? 0f : (float)samples / frequency; } }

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
