/*
 * Turns JSON text into JsonData trees or into instances of the table classes, and turns either
 * back into text. Parsing goes through a JsonDocument, whose root element is walked recursively:
 * ReadData builds JsonData with ordered objects, lists and plain values, and Read builds the
 * requested type by setting public fields from keys and filling lists element by element. ToJson
 * streams into a growable UTF-8 buffer through Utf8JsonWriter. Write picks its output by the
 * runtime type of each value and unwraps JsonData to whichever part it holds.
 */
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace LitJson
{
    /// <summary>
    /// JSON text to JsonData or to the game's table classes, and both back to text. Those classes
    /// hold public fields (strings, numbers, lists, other such classes) named as the JSON keys.
    /// System.Text.Json reads and writes the text.
    /// </summary>
    public class JsonMapper
    {
        /// <summary>
        /// The JSON text of obj: JsonData as it holds, lists as arrays, other objects by their
        /// public fields.
        /// </summary>
        public static string ToJson(object obj)
        {
            ArrayBufferWriter<byte> buffer = new ArrayBufferWriter<byte>();
            JsonWriterOptions options = new JsonWriterOptions();
            // Text such as Chinese is kept as it is, not written as \u escapes.
            options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
            using (Utf8JsonWriter writer = new Utf8JsonWriter(buffer, options))
            {
                Write(obj, writer);
            }
            // The writer is disposed before the buffer is read, because disposing flushes its
            // pending bytes into the buffer.
            return Encoding.UTF8.GetString(buffer.WrittenSpan);
        }

        /// <summary>
        /// The text as JsonData; a JSON null gives null.
        /// </summary>
        public static JsonData ToObject(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                // ReadData copies strings and numbers out of the elements, so the result stays
                // usable after the document is disposed.
                return ReadData(document.RootElement);
            }
        }

        /// <summary>
        /// The text as a T: a key sets the public field of its name (keys without one are
        /// skipped, fields without a key keep their value).
        /// </summary>
        public static T ToObject<T>(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return (T)Read(typeof(T), document.RootElement);
            }
        }

        private static JsonData ReadData(JsonElement element)
        {
            // Every kind fills this one instance, except a JSON null, which returns null; that is
            // why a null property reads the same as a missing key.
            JsonData data = new JsonData();
            switch (element.ValueKind)
            {
                case JsonValueKind.Null:
                    return null;
                case JsonValueKind.Object:
                    data.dict = new OrderedDictionary<string, JsonData>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        data.dict[property.Name] = ReadData(property.Value);
                    }
                    break;
                case JsonValueKind.Array:
                    data.list = new List<JsonData>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        data.list.Add(ReadData(item));
                    }
                    break;
                case JsonValueKind.String:
                    data.value = element.GetString();
                    break;
                case JsonValueKind.Number:
                    int i;
                    long l;
                    // A number takes the narrowest type that fits: 42 becomes int, 3000000000
                    // fails Int32 but fits Int64 and becomes long, and 1.5 falls through to
                    // double.
                    if (element.TryGetInt32(out i))
                    {
                        data.value = i;
                    }
                    else if (element.TryGetInt64(out l))
                    {
                        data.value = l;
                    }
                    else
                    {
                        data.value = element.GetDouble();
                    }
                    break;
                default:
                    // With null, object, array, string and number handled above, the parsed kinds
                    // left here are True and False.
                    data.value = element.GetBoolean();
                    break;
            }
            return data;
        }

        private static object Read(Type type, JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Null:
                    return null;
                case JsonValueKind.Object:
                    // Passing true lets a non-public parameterless constructor be used. Field
                    // initializers still run, so a LevelID read without a "Data" key keeps its new
                    // LevelIDData.
                    object obj = Activator.CreateInstance(type, true);
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        // The lookup is case-sensitive: a key "ID" sets the field ID, while "id"
                        // is skipped.
                        FieldInfo field = type.GetField(property.Name, BindingFlags.Public | BindingFlags.Instance);
                        if (field != null)
                        {
                            field.SetValue(obj, Read(field.FieldType, property.Value));
                        }
                    }
                    return obj;
                case JsonValueKind.Array:
                    // The tables' arrays are List<T>.
                    IList list = (IList)Activator.CreateInstance(type);
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(Read(type.GetGenericArguments()[0], item));
                    }
                    return list;
                default:
                    // A string, number or boolean: its text converted to the field's type.
                    string text = element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
                    // A string field takes a number's raw text, so 12 is stored as "12". An int
                    // field parses "12" to 12, but text such as 1.5 throws FormatException.
                    return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
        }

        private static void Write(object obj, Utf8JsonWriter writer)
        {
            JsonData data = obj as JsonData;
            if (data != null)
            {
                // Precedence is object, then array, then plain value; a JsonData with none of them
                // set is written as null.
                obj = data.dict ?? (object)data.list ?? data.value;
            }
            if (obj == null)
            {
                writer.WriteNullValue();
            }
            else if (obj is string)
            {
                writer.WriteStringValue((string)obj);
            }
            else if (obj is bool)
            {
                writer.WriteBooleanValue((bool)obj);
            }
            else if (obj is int || obj is long || obj is float || obj is double)
            {
                // The invariant text is written raw, so 1.5 stays 1.5 even under a culture that
                // would format it with a decimal comma.
                writer.WriteRawValue(Convert.ToString(obj, CultureInfo.InvariantCulture));
            }
            else if (obj is OrderedDictionary<string, JsonData>)
            {
                writer.WriteStartObject();
                // Properties come out in dictionary order, which is the order they were read or
                // added.
                foreach (KeyValuePair<string, JsonData> pair in (OrderedDictionary<string, JsonData>)obj)
                {
                    writer.WritePropertyName(pair.Key);
                    Write(pair.Value, writer);
                }
                writer.WriteEndObject();
            }
            else if (obj is IList)
            {
                writer.WriteStartArray();
                foreach (object item in (IList)obj)
                {
                    Write(item, writer);
                }
                writer.WriteEndArray();
            }
            else
            {
                writer.WriteStartObject();
                // Only public instance fields are written, recursively and under their own names,
                // so the output matches what ToObject<T> reads back; properties are ignored.
                foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    writer.WritePropertyName(field.Name);
                    Write(field.GetValue(obj), writer);
                }
                writer.WriteEndObject();
            }
        }
    }
}
