/*
 * Decode parses the text into a JsonDocument and copies it into plain dictionaries, lists and
 * scalars through the recursive ToObject. Encode walks an object graph with the recursive
 * WriteValue into a Utf8JsonWriter over a memory stream and returns the bytes as UTF-8 text. No
 * state is kept between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

/// <summary>
/// JSON in MiniJSON's shapes: objects decode to Dictionary&lt;string, object&gt;, arrays to
/// List&lt;object&gt;, integers to long, other numbers to double, true/false to bool, null to null.
/// Invalid text decodes to null. Encode writes dictionaries (keys as text), lists and other
/// enumerables, strings, numbers, bools and null; anything else as its text.
/// </summary>
public static class HEJson
{
    public static object Decode(string json)
    {
        // JsonDocument.Parse rejects null with an ArgumentNullException, which the catch below
        // would not take.
        if (json == null)
        {
            return null;
        }
        try
        {
            // The document is disposed on leaving; ToObject has already copied every value out of
            // it, so the result stays usable.
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return ToObject(document.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    public static string Encode(object obj)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            JsonWriterOptions options = new JsonWriterOptions();
            options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
            {
                WriteValue(writer, obj);
            }
            // Disposing the writer at the end of the using block flushes it; reading the stream
            // earlier would miss buffered output.
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    private static object ToObject(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                Dictionary<string, object> dict = new Dictionary<string, object>();
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    // With a duplicated key the last value wins.
                    dict[property.Name] = ToObject(property.Value);
                }
                return dict;
            case JsonValueKind.Array:
                List<object> list = new List<object>();
                foreach (JsonElement item in element.EnumerateArray())
                {
                    list.Add(ToObject(item));
                }
                return list;
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                long longValue;
                // Only whole numbers that fit a long give long: 42 gives 42L, while 2.5 and
                // 9223372036854775808 give double.
                if (element.TryGetInt64(out longValue))
                {
                    return longValue;
                }
                return element.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }

    private static void WriteValue(Utf8JsonWriter writer, object value)
    {
        if (value == null)
        {
            writer.WriteNullValue();
        }
        else if (value is string)
        {
            // Strings are tested before IEnumerable, which they also implement; otherwise they
            // would be written as arrays of characters.
            writer.WriteStringValue((string)value);
        }
        else if (value is bool)
        {
            writer.WriteBooleanValue((bool)value);
        }
        else if (value is char)
        {
            writer.WriteStringValue(value.ToString());
        }
        else if (value is IDictionary)
        {
            // Dictionaries are tested before IEnumerable too, so they become objects, not arrays
            // of entries; keys use invariant formatting, so the key 1.5 becomes "1.5".
            writer.WriteStartObject();
            foreach (DictionaryEntry entry in (IDictionary)value)
            {
                writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                WriteValue(writer, entry.Value);
            }
            writer.WriteEndObject();
        }
        else if (value is IEnumerable)
        {
            writer.WriteStartArray();
            foreach (object item in (IEnumerable)value)
            {
                WriteValue(writer, item);
            }
            writer.WriteEndArray();
        }
        else if (value is int || value is long || value is short || value is sbyte || value is byte
            || value is uint || value is ushort)
        {
            // All these types fit a long. An enum matches none of them and falls to the last
            // branch, written as its name.
            writer.WriteNumberValue(Convert.ToInt64(value));
        }
        else if (value is ulong)
        {
            // ulong has its own branch because values above long.MaxValue would overflow
            // Convert.ToInt64.
            writer.WriteNumberValue((ulong)value);
        }
        else if (value is float || value is double || value is decimal)
        {
            double number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            if (double.IsNaN(number) || double.IsInfinity(number))
            {
                // Utf8JsonWriter rejects NaN and infinities as numbers, so they are written as the
                // strings "NaN", "Infinity" or "-Infinity" and decode back as strings.
                writer.WriteStringValue(number.ToString(CultureInfo.InvariantCulture));
            }
            else if (value is float)
            {
                // A float is written as a float, so 0.1f stays 0.1 instead of its widened double
                // 0.10000000149011612.
                writer.WriteNumberValue((float)value);
            }
            else if (value is decimal)
            {
                writer.WriteNumberValue((decimal)value);
            }
            else
            {
                writer.WriteNumberValue(number);
            }
        }
        else
        {
            writer.WriteStringValue(Convert.ToString(value, CultureInfo.InvariantCulture));
        }
    }
}
