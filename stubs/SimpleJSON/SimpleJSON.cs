// Stand-in for SimpleJSON: JSON nodes read and written through System.Text.Json; a missing key or a JSON null compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		public static JSONNode Parse(string aJSON)
		{
			if (aJSON.Trim().Length == 0)
				return null;
			using (var doc = JsonDocument.Parse(aJSON, options))
				return From(doc.RootElement);
		}

		static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var c = new JSONClass();
					foreach (var p in e.EnumerateObject()) c[p.Name] = From(p.Value);
					return c;
				case JsonValueKind.Array:
					var a = new JSONArray();
					foreach (var v in e.EnumerateArray()) a.list.Add(From(v));
					return a;
				case JsonValueKind.String: return new JSONData(e.GetString());
				case JsonValueKind.Null: return new JSONNode();
				default: return new JSONData(e.GetRawText(), false);
			}
		}
	}

	// A plain JSONNode is what a missing key or a JSON null reads as.
	public class JSONNode : IEnumerable<KeyValuePair<string, JSONNode>>
	{
		public virtual JSONNode this[string aKey] { get { return new JSONNode(); } set { } }
		public virtual JSONNode this[int aIndex] { get { return new JSONNode(); } set { } }
		public virtual string Value { get { return ""; } set { } }
		public virtual int Count { get { return 0; } }
		protected virtual IEnumerable<KeyValuePair<string, JSONNode>> Pairs() { yield break; }
		bool IsMissing { get { return GetType() == typeof(JSONNode); } }

		public double AsDouble { get { double d; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0; } }
		public float AsFloat { get { return (float)AsDouble; } }
		public int AsInt { get { return (int)AsDouble; } }
		/// <summary>
		/// Any text other than "true" or "false" reads as false here; SimpleJSON instead falls back
		/// to true for any non-empty value that does not parse as a bool.
		/// </summary>
		public bool AsBool { get { bool b; return bool.TryParse(Value, out b) && b; } }

		public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator() { return Pairs().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		public override string ToString() { return IsMissing ? "null" : Value; }

		public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }
		public static implicit operator JSONNode(string s) { return s == null ? null : new JSONData(s); }
		public static explicit operator int(JSONNode d) { return d.AsInt; }
		public static explicit operator float(JSONNode d) { return d.AsFloat; }
		public static explicit operator double(JSONNode d) { return d.AsDouble; }

		public static bool operator ==(JSONNode a, object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.IsMissing;
			if (b == null || (b is JSONNode && ((JSONNode)b).IsMissing)) return aNull;
			return !aNull && a.Equals(b);
		}
		public static bool operator !=(JSONNode a, object b) { return !(a == b); }

		// A string, number or bool equals a node holding that value.
		public override bool Equals(object obj)
		{
			if (obj is JSONNode || obj == null) return ReferenceEquals(this, obj);
			if (obj is bool) return Value == ((bool)obj ? "true" : "false");
			return Value == Convert.ToString(obj, CultureInfo.InvariantCulture);
		}
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class JSONClass : JSONNode
	{
		readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey]
		{
			get { JSONNode n; return dict.TryGetValue(aKey, out n) ? n : new JSONNode(); }
			set { dict[aKey] = value ?? new JSONNode(); }
		}
		public override JSONNode this[int aIndex]
		{
			get { return aIndex >= 0 && aIndex < dict.Count ? dict.Values.ElementAt(aIndex) : new JSONNode(); }
			set { if (aIndex >= 0 && aIndex < dict.Count) dict[dict.Keys.ElementAt(aIndex)] = value ?? new JSONNode(); }
		}
		public override int Count { get { return dict.Count; } }
		protected override IEnumerable<KeyValuePair<string, JSONNode>> Pairs() { return dict.ToList(); }
		public override string ToString() { return "{" + string.Join(",", dict.Select(p => JsonSerializer.Serialize(p.Key) + ":" + p.Value.ToString())) + "}"; }
	}

	public class JSONArray : JSONNode
	{
		internal readonly List<JSONNode> list = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get { return aIndex >= 0 && aIndex < list.Count ? list[aIndex] : new JSONNode(); }
			set { if (aIndex >= 0 && aIndex < list.Count) list[aIndex] = value ?? new JSONNode(); else list.Add(value ?? new JSONNode()); }
		}
		public override int Count { get { return list.Count; } }
		protected override IEnumerable<KeyValuePair<string, JSONNode>> Pairs() { return list.Select(n => new KeyValuePair<string, JSONNode>("", n)).ToList(); }
		public override string ToString() { return "[" + string.Join(",", list.Select(n => n.ToString())) + "]"; }
	}

	public class JSONData : JSONNode
	{
		string data;
		readonly bool quoted;
		public JSONData(string aData, bool isString = true) { data = aData; quoted = isString; }
		public override string Value { get { return data; } set { data = value; } }
		public override string ToString() { return quoted ? JsonSerializer.Serialize(data) : data; }
	}
}
