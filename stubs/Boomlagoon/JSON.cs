// Stand-in for the Boomlagoon JSON plugin (Boomlagoon.JSON): the part of its reading API the localization parser uses, over System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public enum JSONValueType { String, Object, Null }

	public class JSONValue
	{
		public JSONValueType Type { get; private set; }
		public string Str { get; private set; }
		public JSONObject Obj { get; private set; }

		internal JSONValue(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: Type = JSONValueType.String; Str = e.GetString(); break;
				case JsonValueKind.Object: Type = JSONValueType.Object; Obj = new JSONObject(e); break;
				default: Type = JSONValueType.Null; break;
			}
		}
	}

	public class JSONObject : IEnumerable<KeyValuePair<string, JSONValue>>
	{
		readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

		internal JSONObject(JsonElement e)
		{
			foreach (var p in e.EnumerateObject()) values[p.Name] = new JSONValue(p.Value);
		}

		/// <summary>Returns null when the text is not a JSON object.</summary>
		public static JSONObject Parse(string jsonString)
		{
			try
			{
				using (var doc = JsonDocument.Parse(jsonString))
				{
					return doc.RootElement.ValueKind == JsonValueKind.Object ? new JSONObject(doc.RootElement) : null;
				}
			}
			catch (JsonException) { return null; }
		}

		/// <summary>The object under the key, or null when there is none.</summary>
		public JSONObject GetObject(string key)
		{
			JSONValue v;
			return values.TryGetValue(key, out v) ? v.Obj : null;
		}

		public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator() { return values.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
