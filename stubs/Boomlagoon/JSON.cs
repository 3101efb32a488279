// Stand-in for the Boomlagoon JSON plugin (Boomlagoon.JSON): its reading API over System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public enum JSONValueType { String, Number, Object, Array, Boolean, Null }

	public class JSONValue
	{
		public JSONValueType Type { get; private set; }
		public string Str { get; private set; }
		public double Number { get; private set; }
		public JSONObject Obj { get; private set; }
		public JSONArray Array { get; private set; }
		public bool Boolean { get; private set; }

		internal JSONValue(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: Type = JSONValueType.String; Str = e.GetString(); break;
				case JsonValueKind.Number: Type = JSONValueType.Number; Number = e.GetDouble(); break;
				case JsonValueKind.Object: Type = JSONValueType.Object; Obj = new JSONObject(e); break;
				case JsonValueKind.Array: Type = JSONValueType.Array; Array = new JSONArray(e); break;
				case JsonValueKind.True:
				case JsonValueKind.False: Type = JSONValueType.Boolean; Boolean = e.GetBoolean(); break;
				default: Type = JSONValueType.Null; break;
			}
		}
	}

	public class JSONArray : IEnumerable<JSONValue>
	{
		readonly List<JSONValue> values = new List<JSONValue>();

		internal JSONArray(JsonElement e)
		{
			foreach (var item in e.EnumerateArray()) values.Add(new JSONValue(item));
		}

		public JSONValue this[int index] { get { return values[index]; } }
		public int Length { get { return values.Count; } }
		public IEnumerator<JSONValue> GetEnumerator() { return values.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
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

		public bool ContainsKey(string key) { return values.ContainsKey(key); }

		public JSONValue GetValue(string key)
		{
			JSONValue v;
			return values.TryGetValue(key, out v) ? v : null;
		}

		public JSONValue this[string key] { get { return GetValue(key); } }
		public string GetString(string key) { var v = GetValue(key); return v == null ? string.Empty : v.Str; }
		public double GetNumber(string key) { var v = GetValue(key); return v == null ? double.NaN : v.Number; }
		public JSONObject GetObject(string key) { var v = GetValue(key); return v == null ? null : v.Obj; }
		public bool GetBoolean(string key) { var v = GetValue(key); return v != null && v.Boolean; }
		public JSONArray GetArray(string key) { var v = GetValue(key); return v == null ? null : v.Array; }
		public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator() { return values.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
