// Stand-in for MiniJSON: jsonDecode/jsonEncode with Hashtable, ArrayList and double numbers, and the nested Json (Deserialize/Serialize with Dictionary<string, object> and List<object>); parsing through System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

public class MiniJSON
{
	public static object jsonDecode(string json) { return Decode(json, true); }
	public static string jsonEncode(object json) { return Encode(json); }

	public static class Json
	{
		public static object Deserialize(string json) { return Decode(json, false); }
		public static string Serialize(object obj) { return Encode(obj); }
	}

	static object Decode(string json, bool hashtables)
	{
		try
		{
			using (var doc = JsonDocument.Parse(json))
				return From(doc.RootElement, hashtables);
		}
		catch (Exception e) when (e is JsonException || e is ArgumentNullException)
		{
			return null;
		}
	}

	static object From(JsonElement e, bool hashtables)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				if (hashtables)
				{
					var h = new Hashtable();
					foreach (var p in e.EnumerateObject()) h[p.Name] = From(p.Value, true);
					return h;
				}
				var d = new Dictionary<string, object>();
				foreach (var p in e.EnumerateObject()) d[p.Name] = From(p.Value, false);
				return d;
			case JsonValueKind.Array:
				if (hashtables)
					return new ArrayList(e.EnumerateArray().Select(v => From(v, true)).ToArray());
				return e.EnumerateArray().Select(v => From(v, false)).ToList();
			case JsonValueKind.String: return e.GetString();
			// Every number comes back as a double here, on both paths; MiniJSON's Json.Deserialize
			// gives a long for a number written without a decimal point.
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}

	static string Encode(object o)
	{
		if (o == null) return "null";
		if (o is string || o is char) return JsonSerializer.Serialize(o.ToString());
		if (o is bool) return (bool)o ? "true" : "false";
		if (o is IDictionary)
		{
			var d = (IDictionary)o;
			return "{" + string.Join(",", d.Keys.Cast<object>().Select(k => JsonSerializer.Serialize(k.ToString()) + ":" + Encode(d[k]))) + "}";
		}
		if (o is IEnumerable) return "[" + string.Join(",", ((IEnumerable)o).Cast<object>().Select(Encode)) + "]";
		if (o is IConvertible) return Convert.ToDouble(o, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture);
		return JsonSerializer.Serialize(o.ToString());
	}
}
