// Stand-in for LitJson's JsonData and JsonMapper: JSON values read and written through Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Numerics;
using Newtonsoft.Json;

namespace LitJson
{
	// One JSON value: an object (ordered members), an array, or a string/int/long/double/bool. A JSON null is a null reference.
	public class JsonData : IDictionary
	{
		object scalar;
		OrderedDictionary obj;
		List<JsonData> arr;

		public JsonData() { }
		public JsonData(object v)
		{
			if (!(v is string || v is int || v is long || v is double || v is bool)) throw new ArgumentException("Unable to wrap " + v + " with JsonData");
			scalar = v;
		}

		public bool IsObject => obj != null;
		public bool IsArray => arr != null;

		OrderedDictionary Obj
		{
			get
			{
				if (arr != null || scalar != null) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
				return obj ?? (obj = new OrderedDictionary());
			}
		}
		List<JsonData> Arr
		{
			get
			{
				if (obj != null || scalar != null) throw new InvalidOperationException("Instance of JsonData is not a list");
				return arr ?? (arr = new List<JsonData>());
			}
		}

		public int Count
		{
			get
			{
				if (arr != null) return arr.Count;
				if (obj != null) return obj.Count;
				throw new InvalidOperationException("Instance of JsonData is not a collection");
			}
		}

		public ICollection<string> Keys { get { var keys = new List<string>(); foreach (string k in Obj.Keys) keys.Add(k); return keys; } }

		public JsonData this[string key]
		{
			get { if (!Obj.Contains(key)) throw new KeyNotFoundException("The given key '" + key + "' was not present in the JsonData"); return (JsonData)obj[key]; }
			set { Obj[key] = value; }
		}

		public JsonData this[int index]
		{
			get { if (arr != null) return arr[index]; if (obj != null) return (JsonData)obj[index]; throw new InvalidOperationException("Instance of JsonData is not a collection"); }
			set { if (obj != null) obj[index] = value; else Arr[index] = value; }
		}

		public int Add(object v) { Arr.Add(Wrap(v)); return arr.Count - 1; }

		static JsonData Wrap(object v) => v == null || v is JsonData ? (JsonData)v : new JsonData(v);

		public static implicit operator JsonData(string v) => new JsonData(v);
		public static implicit operator JsonData(int v) => new JsonData(v);
		public static implicit operator JsonData(long v) => new JsonData(v);
		public static implicit operator JsonData(double v) => new JsonData(v);
		public static implicit operator JsonData(bool v) => new JsonData(v);
		/// <summary>
		/// Turns any value into its text, and null into null; LitJson's own cast throws
		/// InvalidCastException unless the value holds a string.
		/// </summary>
		public static explicit operator string(JsonData d) => d == null ? null : d.ToString();
		/// <summary>
		/// Converts any scalar, so a string such as "5" or a double also gives an int here (Convert
		/// rounds 2.5 to 2); LitJson's numeric casts throw unless the stored type already matches.
		/// </summary>
		public static explicit operator int(JsonData d) => Convert.ToInt32(d.Scalar, CultureInfo.InvariantCulture);
		public static explicit operator long(JsonData d) => Convert.ToInt64(d.Scalar, CultureInfo.InvariantCulture);
		public static explicit operator double(JsonData d) => Convert.ToDouble(d.Scalar, CultureInfo.InvariantCulture);
		public static explicit operator bool(JsonData d) => Convert.ToBoolean(d.Scalar, CultureInfo.InvariantCulture);

		object Scalar => scalar ?? throw new InvalidCastException("Instance of JsonData doesn't hold a scalar value");

		// A scalar prints as its value (the game parses these with int.Parse / DateTime.Parse); objects and arrays print as JSON.
		public override string ToString() => scalar == null ? ToJson() : Convert.ToString(scalar, CultureInfo.InvariantCulture);

		// A scalar equals a JsonData or plain value holding the same value (the game compares with string.Empty).
		public override bool Equals(object o)
		{
			if (ReferenceEquals(this, o)) return true;
			var other = o is JsonData j ? j.scalar : o;
			return scalar != null && other != null && (scalar.Equals(other) || IsNumber(scalar) && IsNumber(other) && Convert.ToDouble(scalar) == Convert.ToDouble(other));
		}
		public override int GetHashCode() => scalar?.GetHashCode() ?? base.GetHashCode();
		static bool IsNumber(object v) => v is int || v is long || v is double;

		public string ToJson()
		{
			var sw = new StringWriter(CultureInfo.InvariantCulture);
			using (var w = new JsonTextWriter(sw)) Write(w, this);
			return sw.ToString();
		}

		internal static void Write(JsonWriter w, JsonData d)
		{
			if (d == null || d.scalar == null && d.arr == null && d.obj == null) w.WriteNull();
			else if (d.arr != null) { w.WriteStartArray(); foreach (var e in d.arr) Write(w, e); w.WriteEndArray(); }
			else if (d.obj != null)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry e in d.obj) { w.WritePropertyName((string)e.Key); Write(w, (JsonData)e.Value); }
				w.WriteEndObject();
			}
			else w.WriteValue(d.scalar);
		}

		internal static JsonData Parse(string json)
		{
			using (var r = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
			{
				if (!Next(r)) return null;
				var d = Read(r);
				return d;
			}
		}

		static bool Next(JsonReader r)
		{
			while (r.Read()) if (r.TokenType != JsonToken.Comment) return true;
			return false;
		}

		static JsonData Read(JsonReader r)
		{
			switch (r.TokenType)
			{
				case JsonToken.StartObject:
					var o = new JsonData { obj = new OrderedDictionary() };
					while (Next(r) && r.TokenType == JsonToken.PropertyName)
					{
						var key = (string)r.Value;
						if (!Next(r)) break;
						o.obj[key] = Read(r);
					}
					if (r.TokenType != JsonToken.EndObject) throw new JsonReaderException("Unterminated JSON object");
					return o;
				case JsonToken.StartArray:
					var a = new JsonData { arr = new List<JsonData>() };
					while (Next(r) && r.TokenType != JsonToken.EndArray) a.arr.Add(Read(r));
					if (r.TokenType != JsonToken.EndArray) throw new JsonReaderException("Unterminated JSON array");
					return a;
				case JsonToken.Null:
				case JsonToken.Undefined:
					return null;
				case JsonToken.Integer:
					if (r.Value is BigInteger big) return new JsonData((double)big);
					long l = Convert.ToInt64(r.Value);
					return l >= int.MinValue && l <= int.MaxValue ? new JsonData((int)l) : new JsonData(l);
				case JsonToken.String:
				case JsonToken.Float:
				case JsonToken.Boolean:
					return new JsonData(r.Value);
				default:
					throw new JsonReaderException("Unexpected JSON token " + r.TokenType);
			}
		}

		object IDictionary.this[object key] { get => this[(string)key]; set => this[(string)key] = Wrap(value); }
		ICollection IDictionary.Keys => Obj.Keys;
		ICollection IDictionary.Values => Obj.Values;
		bool IDictionary.IsReadOnly => false;
		bool IDictionary.IsFixedSize => false;
		void IDictionary.Add(object key, object v) => Obj.Add((string)key, Wrap(v));
		void IDictionary.Clear() => Obj.Clear();
		bool IDictionary.Contains(object key) => Obj.Contains(key);
		IDictionaryEnumerator IDictionary.GetEnumerator() => Obj.GetEnumerator();
		void IDictionary.Remove(object key) => Obj.Remove(key);
		void ICollection.CopyTo(Array a, int i) { if (arr != null) ((ICollection)arr).CopyTo(a, i); else Obj.CopyTo(a, i); }
		bool ICollection.IsSynchronized => false;
		object ICollection.SyncRoot => this;
		IEnumerator IEnumerable.GetEnumerator() => arr != null ? arr.GetEnumerator() : (IEnumerator)Obj.GetEnumerator();
	}

	// ToObject(string) gives a JsonData tree; ToObject<T> and ToJson map an object's public fields and properties.
	public static class JsonMapper
	{
		public static JsonData ToObject(string json) => JsonData.Parse(json);

		public static T ToObject<T>(string json)
		{
			if (typeof(T) == typeof(JsonData)) return (T)(object)JsonData.Parse(json);
			// Every other type goes through Newtonsoft.Json instead of LitJson's own reflection
			// mapper, so Newtonsoft's attributes and defaults decide the result.
			return JsonConvert.DeserializeObject<T>(json);
		}

		public static string ToJson(object o) => o is JsonData d ? d.ToJson() : JsonConvert.SerializeObject(o);
	}
}
