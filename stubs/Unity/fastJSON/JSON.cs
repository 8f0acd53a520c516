// Stand-in for fastJSON 2.x (headless): JSON.Parse/ToJSON handed on to System.Text.Json, with fastJSON's untyped shapes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace fastJSON
{
	public static class JSON
	{
		/// <summary>
		/// Parses the first JSON value of the text into Dictionary&lt;string,object&gt;, List&lt;object&gt;, long
		/// (integers), double (other numbers), string, bool or null. Text after that value is ignored;
		/// text that does not start with a valid value throws.
		/// </summary>
		public static object Parse(string json) => JsonParser.Decode(json);

		/// <summary>Writes dictionaries, lists and scalars (as Parse gives them) back as compact JSON.</summary>
		public static string ToJSON(object obj) => JSONSerializer.Write(obj);
	}

	/// <summary>The reader side (named as in fastJSON, so a parse failure shows "fastJSON.JsonParser" in its stack trace).</summary>
	internal static class JsonParser
	{
		public static object Decode(string json)
		{
			if (json == null) throw new ArgumentNullException(nameof(json));
			var reader = new Utf8JsonReader(Encoding.UTF8.GetBytes(json), default(JsonReaderOptions));
			try
			{
				if (!reader.Read()) throw new Exception("Could not find token at index 0");
				// Only the first value is read: the reader is never asked past it, so trailing text is left alone.
				return ReadValue(ref reader);
			}
			catch (JsonException e)
			{
				throw new Exception("Could not parse JSON at index " + reader.BytesConsumed + ": " + e.Message, e);
			}
		}

		static object ReadValue(ref Utf8JsonReader reader)
		{
			switch (reader.TokenType)
			{
				case JsonTokenType.StartObject:
					var dict = new Dictionary<string, object>();
					while (reader.Read() && reader.TokenType != JsonTokenType.EndObject)
					{
						string key = reader.GetString();
						reader.Read();
						dict[key] = ReadValue(ref reader);
					}
					return dict;
				case JsonTokenType.StartArray:
					var list = new List<object>();
					while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
						list.Add(ReadValue(ref reader));
					return list;
				case JsonTokenType.String:
					return reader.GetString();
				case JsonTokenType.Number:
					if (reader.TryGetInt64(out long l)) return l;
					return reader.GetDouble();
				case JsonTokenType.True:
					return true;
				case JsonTokenType.False:
					return false;
				case JsonTokenType.Null:
					return null;
				default:
					throw new Exception("Unexpected token " + reader.TokenType + " at index " + reader.TokenStartIndex);
			}
		}
	}

	/// <summary>The writer side.</summary>
	internal static class JSONSerializer
	{
		static readonly JsonWriterOptions Options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public static string Write(object obj)
		{
			using var stream = new MemoryStream();
			using (var writer = new Utf8JsonWriter(stream, Options))
				WriteValue(writer, obj);
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void WriteValue(Utf8JsonWriter w, object value)
		{
			switch (value)
			{
				case null: w.WriteNullValue(); break;
				case string s: w.WriteStringValue(s); break;
				case char c: w.WriteStringValue(c.ToString()); break;
				case bool b: w.WriteBooleanValue(b); break;
				case Enum e: w.WriteStringValue(e.ToString()); break;
				case int or long or short or byte or sbyte or ushort or uint:
					w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture)); break;
				case ulong ul: w.WriteNumberValue(ul); break;
				case float f: w.WriteNumberValue(f); break;
				case double d: w.WriteNumberValue(d); break;
				case decimal m: w.WriteNumberValue(m); break;
				case DateTime dt: w.WriteStringValue(dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); break;
				case IDictionary map:
					w.WriteStartObject();
					foreach (DictionaryEntry entry in map)
					{
						w.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
						WriteValue(w, entry.Value);
					}
					w.WriteEndObject();
					break;
				case IEnumerable items:
					w.WriteStartArray();
					foreach (object item in items) WriteValue(w, item);
					w.WriteEndArray();
					break;
				default:
					// Any other object: its public properties, as System.Text.Json writes them.
					System.Text.Json.JsonSerializer.Serialize(w, value, value.GetType());
					break;
			}
		}
	}
}
