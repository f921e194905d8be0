using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace LitJson
{
    /// <summary>
    /// Turns JSON text into JsonData or into instances of ordinary classes (public fields and
    /// properties matched by exact name), and objects back into JSON text. The text is parsed by
    /// System.Text.Json's JsonDocument and written through JsonWriter.
    /// </summary>
    public class JsonMapper
    {
        private const int MaxNestingDepth = 100;

        private static readonly object sync = new object();

        private static readonly Dictionary<Type, IDictionary<string, PropertyMetadata>> importMetadata =
            new Dictionary<Type, IDictionary<string, PropertyMetadata>>();

        private static readonly Dictionary<Type, IList<PropertyMetadata>> exportMetadata =
            new Dictionary<Type, IList<PropertyMetadata>>();

        private static readonly JsonDocumentOptions documentOptions = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip,
            MaxDepth = 256,
        };

        #region Public API

        /// <summary>
        /// The JSON text of obj: JsonData as it holds, lists and arrays as arrays, dictionaries and
        /// other objects (public properties, then public fields) as objects.
        /// </summary>
        public static string ToJson(object obj)
        {
            JsonWriter writer = new JsonWriter();
            WriteValue(obj, writer, 0);
            return writer.ToString();
        }

        /// <summary>
        /// Parses the text into JsonData. Blank text or a JSON null gives null; malformed text
        /// throws JsonException.
        /// </summary>
        public static JsonData ToObject(string json)
        {
            return (JsonData)ToWrapper(delegate { return new JsonData(); }, json);
        }

        /// <summary>
        /// Builds a T from the text. JSON keys without a matching public member are skipped and
        /// members without a key keep their initial values. Blank text gives default(T).
        /// </summary>
        public static T ToObject<T>(string json)
        {
            object value = ToObject(json, typeof(T));
            if (value == null)
            {
                return default(T);
            }
            return (T)value;
        }

        internal static object ToObject(string json, Type convertType)
        {
            if (convertType == null)
            {
                throw new ArgumentNullException("convertType");
            }
            using (JsonDocument document = Parse(json))
            {
                if (document == null)
                {
                    return null;
                }
                return ReadValue(convertType, document.RootElement, 0);
            }
        }

        /// <summary>
        /// Parses the text into wrappers made by factory. Blank text or a JSON null gives null.
        /// </summary>
        internal static IJsonWrapper ToWrapper(WrapperFactory factory, string json)
        {
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }
            using (JsonDocument document = Parse(json))
            {
                if (document == null)
                {
                    return null;
                }
                return ReadWrapper(factory, document.RootElement);
            }
        }

        #endregion

        #region Parsing

        private static JsonDocument Parse(string json)
        {
            if (json == null)
            {
                throw new ArgumentNullException("json");
            }
            string text = json.TrimStart('\uFEFF');
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            try
            {
                JsonDocument document = JsonDocument.Parse(text, documentOptions);
                if (document.RootElement.ValueKind == JsonValueKind.Null)
                {
                    document.Dispose();
                    return null;
                }
                return document;
            }
            catch (System.Text.Json.JsonException e)
            {
                throw new JsonException("Invalid JSON text: " + e.Message, e);
            }
        }

        private static IJsonWrapper ReadWrapper(WrapperFactory factory, JsonElement element)
        {
            IJsonWrapper wrapper;
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    wrapper = factory();
                    wrapper.SetJsonType(JsonType.Object);
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        ((IDictionary)wrapper)[property.Name] = ReadWrapper(factory, property.Value);
                    }
                    return wrapper;
                case JsonValueKind.Array:
                    wrapper = factory();
                    wrapper.SetJsonType(JsonType.Array);
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        ((IList)wrapper).Add(ReadWrapper(factory, item));
                    }
                    return wrapper;
                case JsonValueKind.String:
                    wrapper = factory();
                    wrapper.SetString(element.GetString());
                    return wrapper;
                case JsonValueKind.Number:
                    wrapper = factory();
                    object number = ReadNumber(element);
                    if (number is int)
                    {
                        wrapper.SetInt((int)number);
                    }
                    else if (number is long)
                    {
                        wrapper.SetLong((long)number);
                    }
                    else
                    {
                        wrapper.SetDouble((double)number);
                    }
                    return wrapper;
                case JsonValueKind.True:
                    wrapper = factory();
                    wrapper.SetBoolean(true);
                    return wrapper;
                case JsonValueKind.False:
                    wrapper = factory();
                    wrapper.SetBoolean(false);
                    return wrapper;
                default:
                    return null;
            }
        }

        /// <summary>
        /// A number with a fraction or exponent is a double (Float); an integer is an int, or a
        /// long beyond int, or a double beyond long.
        /// </summary>
        private static object ReadNumber(JsonElement element)
        {
            string raw = element.GetRawText();
            if (raw.IndexOf('.') < 0 && raw.IndexOf('e') < 0 && raw.IndexOf('E') < 0)
            {
                int intValue;
                if (element.TryGetInt32(out intValue))
                {
                    return intValue;
                }
                long longValue;
                if (element.TryGetInt64(out longValue))
                {
                    return longValue;
                }
            }
            double doubleValue;
            if (element.TryGetDouble(out doubleValue))
            {
                return doubleValue;
            }
            return double.Parse(raw, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A JSON string, number or boolean as string, int, long, double or bool.
        /// </summary>
        private static object ReadScalar(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return ReadNumber(element);
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        #endregion

        #region Importing

        private static object ReadValue(Type instType, JsonElement element, int depth)
        {
            if (depth > MaxNestingDepth)
            {
                throw new JsonException("Max allowed object depth reached while reading type " + instType);
            }
            Type underlying = Nullable.GetUnderlyingType(instType);
            Type valueType = underlying ?? instType;

            if (element.ValueKind == JsonValueKind.Null || element.ValueKind == JsonValueKind.Undefined)
            {
                if (instType.IsValueType && underlying == null)
                {
                    throw new JsonException("Can't assign null to an instance of type " + instType);
                }
                return null;
            }

            if (valueType == typeof(JsonData) || valueType == typeof(IJsonWrapper))
            {
                return ReadWrapper(delegate { return new JsonData(); }, element);
            }
            if (typeof(IJsonWrapper).IsAssignableFrom(valueType) && !valueType.IsAbstract)
            {
                return ReadWrapper(delegate { return (IJsonWrapper)Activator.CreateInstance(valueType, true); }, element);
            }

            switch (element.ValueKind)
            {
                case JsonValueKind.Array:
                    if (valueType == typeof(object))
                    {
                        return ReadWrapper(delegate { return new JsonData(); }, element);
                    }
                    return ReadArray(valueType, element, depth);
                case JsonValueKind.Object:
                    if (valueType == typeof(object))
                    {
                        return ReadWrapper(delegate { return new JsonData(); }, element);
                    }
                    return ReadObject(valueType, element, depth);
                default:
                    return ConvertScalar(ReadScalar(element), valueType);
            }
        }

        private static object ConvertScalar(object value, Type target)
        {
            Type jsonType = value.GetType();

            if (target.IsAssignableFrom(jsonType))
            {
                return value;
            }

            try
            {
                string text = value as string;
                if (target.IsEnum)
                {
                    if (text != null)
                    {
                        return Enum.Parse(target, text, true);
                    }
                    if (value is double)
                    {
                        throw new JsonException("Can't assign the number " + value + " to the enum " + target);
                    }
                    return Enum.ToObject(target, value);
                }
                if (target == typeof(string))
                {
                    if (value is double)
                    {
                        return ((double)value).ToString("R", CultureInfo.InvariantCulture);
                    }
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                if (text != null)
                {
                    if (target == typeof(DateTime))
                    {
                        return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                    }
                    if (target == typeof(DateTimeOffset))
                    {
                        return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                    }
                    if (target == typeof(TimeSpan))
                    {
                        return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                    }
                    if (target == typeof(Guid))
                    {
                        return Guid.Parse(text);
                    }
                }
                if (value is double && IsIntegral(target))
                {
                    double d = (double)value;
                    if (d != Math.Floor(d))
                    {
                        throw new JsonException("Can't assign the fractional number " + d.ToString("R", CultureInfo.InvariantCulture) + " to type " + target);
                    }
                }
                if (typeof(IConvertible).IsAssignableFrom(target))
                {
                    return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
                }
            }
            catch (FormatException e)
            {
                throw new JsonException("Can't assign value '" + value + "' (type " + jsonType + ") to type " + target, e);
            }
            catch (InvalidCastException e)
            {
                throw new JsonException("Can't assign value '" + value + "' (type " + jsonType + ") to type " + target, e);
            }
            catch (OverflowException e)
            {
                throw new JsonException("Can't assign value '" + value + "' (type " + jsonType + ") to type " + target, e);
            }
            catch (ArgumentException e)
            {
                throw new JsonException("Can't assign value '" + value + "' (type " + jsonType + ") to type " + target, e);
            }
            throw new JsonException("Can't assign value '" + value + "' (type " + jsonType + ") to type " + target);
        }

        private static bool IsIntegral(Type type)
        {
            return type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte)
                || type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(sbyte)
                || type == typeof(char);
        }

        private static object ReadArray(Type type, JsonElement element, int depth)
        {
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                if (type.GetArrayRank() != 1)
                {
                    throw new JsonException("Can't read a JSON array into the multi-dimensional array type " + type);
                }
                Array array = Array.CreateInstance(elementType, element.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in element.EnumerateArray())
                {
                    array.SetValue(ReadValue(elementType, item, depth + 1), i);
                    i++;
                }
                return array;
            }

            Type itemType = GetItemType(type);
            Type concrete = type;
            if (type.IsInterface || type.IsAbstract)
            {
                concrete = typeof(List<>).MakeGenericType(itemType);
                if (!type.IsAssignableFrom(concrete))
                {
                    throw new JsonException("Type " + type + " can't act as an array");
                }
            }

            object instance = CreateInstance(concrete);
            IList list = instance as IList;
            if (list != null)
            {
                foreach (JsonElement item in element.EnumerateArray())
                {
                    list.Add(ReadValue(itemType, item, depth + 1));
                }
                return instance;
            }

            MethodInfo add = concrete.GetMethod("Add", new Type[] { itemType });
            if (add == null || !typeof(IEnumerable).IsAssignableFrom(concrete))
            {
                throw new JsonException("Type " + type + " can't act as an array");
            }
            foreach (JsonElement item in element.EnumerateArray())
            {
                add.Invoke(instance, new object[] { ReadValue(itemType, item, depth + 1) });
            }
            return instance;
        }

        /// <summary>
        /// T of a list-like type (IEnumerable&lt;T&gt;, or an int indexer), else object.
        /// </summary>
        private static Type GetItemType(Type type)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>))
            {
                return type.GetGenericArguments()[0];
            }
            foreach (Type iface in type.GetInterfaces())
            {
                if (iface.IsGenericType && iface.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                {
                    return iface.GetGenericArguments()[0];
                }
            }
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] parameters = property.GetIndexParameters();
                if (property.Name == "Item" && parameters.Length == 1 && parameters[0].ParameterType == typeof(int))
                {
                    return property.PropertyType;
                }
            }
            return typeof(object);
        }

        private static object ReadObject(Type type, JsonElement element, int depth)
        {
            Type keyType;
            Type valueType;
            if (GetDictionaryTypes(type, out keyType, out valueType))
            {
                Type concrete = type;
                if (type.IsInterface || type.IsAbstract)
                {
                    concrete = typeof(Dictionary<,>).MakeGenericType(keyType, valueType);
                    if (!type.IsAssignableFrom(concrete))
                    {
                        throw new JsonException("Type " + type + " can't act as an object");
                    }
                }
                IDictionary dictionary = CreateInstance(concrete) as IDictionary;
                if (dictionary == null)
                {
                    throw new JsonException("Type " + type + " can't act as an object");
                }
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    object key = ConvertScalar(property.Name, keyType);
                    dictionary[key] = ReadValue(valueType, property.Value, depth + 1);
                }
                return dictionary;
            }

            if (type.IsInterface || type.IsAbstract || type.IsPrimitive || type == typeof(string) || type.IsEnum)
            {
                throw new JsonException("Can't read a JSON object into type " + type);
            }

            object instance = CreateInstance(type);
            IDictionary<string, PropertyMetadata> members = GetImportMetadata(type);
            foreach (JsonProperty property in element.EnumerateObject())
            {
                PropertyMetadata meta;
                if (!members.TryGetValue(property.Name, out meta))
                {
                    continue;
                }
                object value = ReadValue(meta.Type, property.Value, depth + 1);
                if (meta.IsField)
                {
                    ((FieldInfo)meta.Info).SetValue(instance, value);
                }
                else
                {
                    ((PropertyInfo)meta.Info).SetValue(instance, value, null);
                }
            }
            return instance;
        }

        /// <summary>
        /// Key and value types of a dictionary type; false for anything else.
        /// </summary>
        private static bool GetDictionaryTypes(Type type, out Type keyType, out Type valueType)
        {
            List<Type> candidates = new List<Type>(type.GetInterfaces());
            candidates.Insert(0, type);
            foreach (Type iface in candidates)
            {
                if (iface.IsGenericType)
                {
                    Type definition = iface.GetGenericTypeDefinition();
                    if (definition == typeof(IDictionary<,>) || definition == typeof(IReadOnlyDictionary<,>))
                    {
                        Type[] args = iface.GetGenericArguments();
                        keyType = args[0];
                        valueType = args[1];
                        return true;
                    }
                }
            }
            if (typeof(IDictionary).IsAssignableFrom(type))
            {
                keyType = typeof(string);
                valueType = typeof(object);
                return true;
            }
            keyType = null;
            valueType = null;
            return false;
        }

        private static object CreateInstance(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException e)
            {
                throw new JsonException("Type " + type + " has no parameterless constructor", e);
            }
        }

        /// <summary>
        /// Writable public instance properties (no indexers) and public instance fields, by name.
        /// </summary>
        private static IDictionary<string, PropertyMetadata> GetImportMetadata(Type type)
        {
            lock (sync)
            {
                IDictionary<string, PropertyMetadata> cached;
                if (importMetadata.TryGetValue(type, out cached))
                {
                    return cached;
                }
            }

            Dictionary<string, PropertyMetadata> members = new Dictionary<string, PropertyMetadata>(StringComparer.Ordinal);
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || property.GetSetMethod() == null)
                {
                    continue;
                }
                if (!members.ContainsKey(property.Name))
                {
                    PropertyMetadata meta = new PropertyMetadata();
                    meta.Info = property;
                    meta.IsField = false;
                    meta.Type = property.PropertyType;
                    members[property.Name] = meta;
                }
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.IsLiteral || field.IsInitOnly)
                {
                    continue;
                }
                if (!members.ContainsKey(field.Name))
                {
                    PropertyMetadata meta = new PropertyMetadata();
                    meta.Info = field;
                    meta.IsField = true;
                    meta.Type = field.FieldType;
                    members[field.Name] = meta;
                }
            }

            lock (sync)
            {
                importMetadata[type] = members;
            }
            return members;
        }

        #endregion

        #region Exporting

        private static void WriteValue(object obj, JsonWriter writer, int depth)
        {
            if (depth > MaxNestingDepth)
            {
                throw new JsonException("Max allowed object depth reached while trying to export from type " + obj.GetType());
            }
            if (obj == null)
            {
                writer.Write((string)null);
                return;
            }

            JsonData data = obj as JsonData;
            if (data != null)
            {
                JsonData.WriteJson(data, writer);
                return;
            }
            IJsonWrapper wrapper = obj as IJsonWrapper;
            if (wrapper != null)
            {
                wrapper.ToJson(writer);
                return;
            }

            Type type = obj.GetType();
            if (WritePrimitive(obj, writer))
            {
                return;
            }

            if (obj is Array)
            {
                writer.WriteArrayStart();
                foreach (object item in (Array)obj)
                {
                    WriteValue(item, writer, depth + 1);
                }
                writer.WriteArrayEnd();
                return;
            }

            IDictionary dictionary = obj as IDictionary;
            if (dictionary != null)
            {
                writer.WriteObjectStart();
                foreach (DictionaryEntry entry in dictionary)
                {
                    writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                    WriteValue(entry.Value, writer, depth + 1);
                }
                writer.WriteObjectEnd();
                return;
            }

            IEnumerable sequence = obj as IEnumerable;
            if (sequence != null)
            {
                writer.WriteArrayStart();
                foreach (object item in sequence)
                {
                    WriteValue(item, writer, depth + 1);
                }
                writer.WriteArrayEnd();
                return;
            }

            writer.WriteObjectStart();
            foreach (PropertyMetadata meta in GetExportMetadata(type))
            {
                object value;
                if (meta.IsField)
                {
                    value = ((FieldInfo)meta.Info).GetValue(obj);
                }
                else
                {
                    value = ((PropertyInfo)meta.Info).GetValue(obj, null);
                }
                writer.WritePropertyName(meta.Info.Name);
                WriteValue(value, writer, depth + 1);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Writes strings, numbers, booleans, enums (as their number) and a few value types
        /// written as strings. False when obj is none of these.
        /// </summary>
        private static bool WritePrimitive(object obj, JsonWriter writer)
        {
            if (obj is string)
            {
                writer.Write((string)obj);
            }
            else if (obj is bool)
            {
                writer.Write((bool)obj);
            }
            else if (obj is int)
            {
                writer.Write((int)obj);
            }
            else if (obj is long)
            {
                writer.Write((long)obj);
            }
            else if (obj is double)
            {
                writer.Write((double)obj);
            }
            else if (obj is float)
            {
                writer.Write((float)obj);
            }
            else if (obj is Enum)
            {
                Type underlying = Enum.GetUnderlyingType(obj.GetType());
                if (underlying == typeof(ulong))
                {
                    writer.Write(Convert.ToUInt64(obj, CultureInfo.InvariantCulture));
                }
                else
                {
                    writer.Write(Convert.ToInt64(obj, CultureInfo.InvariantCulture));
                }
            }
            else if (obj is byte || obj is sbyte || obj is short || obj is ushort)
            {
                writer.Write(Convert.ToInt32(obj, CultureInfo.InvariantCulture));
            }
            else if (obj is uint)
            {
                writer.Write((long)(uint)obj);
            }
            else if (obj is ulong)
            {
                writer.Write((ulong)obj);
            }
            else if (obj is decimal)
            {
                writer.Write((decimal)obj);
            }
            else if (obj is char)
            {
                writer.Write(obj.ToString());
            }
            else if (obj is DateTime)
            {
                writer.Write(((DateTime)obj).ToString("o", CultureInfo.InvariantCulture));
            }
            else if (obj is DateTimeOffset)
            {
                writer.Write(((DateTimeOffset)obj).ToString("o", CultureInfo.InvariantCulture));
            }
            else if (obj is TimeSpan)
            {
                writer.Write(((TimeSpan)obj).ToString("c", CultureInfo.InvariantCulture));
            }
            else if (obj is Guid)
            {
                writer.Write(obj.ToString());
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Readable public instance properties (no indexers), then public instance fields.
        /// </summary>
        private static IList<PropertyMetadata> GetExportMetadata(Type type)
        {
            lock (sync)
            {
                IList<PropertyMetadata> cached;
                if (exportMetadata.TryGetValue(type, out cached))
                {
                    return cached;
                }
            }

            List<PropertyMetadata> members = new List<PropertyMetadata>();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || property.GetGetMethod() == null)
                {
                    continue;
                }
                PropertyMetadata meta = new PropertyMetadata();
                meta.Info = property;
                meta.IsField = false;
                meta.Type = property.PropertyType;
                members.Add(meta);
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                PropertyMetadata meta = new PropertyMetadata();
                meta.Info = field;
                meta.IsField = true;
                meta.Type = field.FieldType;
                members.Add(meta);
            }

            lock (sync)
            {
                exportMetadata[type] = members;
            }
            return members;
        }

        #endregion
    }
}
