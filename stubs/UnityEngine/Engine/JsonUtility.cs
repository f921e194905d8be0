// Stand-in for UnityEngine.JsonUtility (Unity is not on this machine): Unity's serializer rules on JSON — public or [SerializeField] fields (base class first), primitives, strings, enums as numbers, arrays and lists, [Serializable] classes and structs, the math structs; a null string is written "", a null list [], a null class as a new one; dictionaries and properties are left out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var sb = new StringBuilder();
            WriteObject(sb, obj, obj.GetType());
            return sb.ToString();
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        internal static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JsonUtility: the JSON is not an object");
                object target = Activator.CreateInstance(type, true);
                ReadObject(doc.RootElement, ref target, type);
                return target;
            }
        }

        /// <summary>Sets the fields the JSON names on an existing object (a component too), as Unity's serializer would.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                ReadObject(doc.RootElement, ref objectToOverwrite, objectToOverwrite.GetType());
        }

        // ---- which fields Unity's serializer keeps ----
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t.Assembly != typeof(Object).Assembly; t = t.BaseType) chain.Insert(0, t);
            if (IsMath(type)) chain.Add(type);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && !IsMath(type) || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (Supported(f.FieldType, true)) yield return f;
                }
        }
        static bool IsMath(Type t)
        {
            return t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Color32);
        }
        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
        static Type ElementOf(Type t) { return t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null; }
        static bool Supported(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || IsMath(t) || t == typeof(Rect) || typeof(Object).IsAssignableFrom(t)) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            if (t.IsArray && t.GetArrayRank() == 1 || IsList(t)) return allowCollection && Supported(ElementOf(t), false);
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t.IsGenericTypeDefinition) return false;
            if (t.Namespace == "System" || (t.Namespace ?? "").StartsWith("System.")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        // ---- writing ----
        static void WriteObject(StringBuilder sb, object obj, Type type)
        {
            sb.Append('{');
            bool first = true;
            if (type == typeof(Rect))
            {
                var r = (Rect)obj;
                sb.Append("\"x\":").Append(Num(r.x)).Append(",\"y\":").Append(Num(r.y)).Append(",\"width\":").Append(Num(r.width)).Append(",\"height\":").Append(Num(r.height)).Append('}');
                return;
            }
            foreach (FieldInfo f in Fields(type))
            {
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, f.Name);
                sb.Append(':');
                WriteValue(sb, f.GetValue(obj), f.FieldType);
            }
            sb.Append('}');
        }
        static void WriteValue(StringBuilder sb, object v, Type type)
        {
            if (type == typeof(string)) { WriteString(sb, (string)v ?? ""); return; }
            if (type == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
            if (type == typeof(float)) { sb.Append(Num((float)v)); return; }
            if (type == typeof(double)) { sb.Append(Num((double)v)); return; }
            if (type == typeof(char)) { sb.Append((int)(char)v); return; }
            if (type.IsEnum) { sb.Append(Convert.ToInt64(v, CultureInfo.InvariantCulture)); return; }
            if (type.IsPrimitive) { sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
            if (typeof(Object).IsAssignableFrom(type)) { sb.Append("{\"instanceID\":").Append(v is Object o && o ? o.GetInstanceID() : 0).Append('}'); return; }
            Type element = ElementOf(type);
            if (element != null)
            {
                sb.Append('[');
                if (v != null)
                {
                    bool first = true;
                    foreach (object e in (IEnumerable)v) { if (!first) sb.Append(','); first = false; WriteValue(sb, e, element); }
                }
                sb.Append(']');
                return;
            }
            WriteObject(sb, v ?? Activator.CreateInstance(type, true), type);
        }
        static string Num(double d)
        {
            string s = d.ToString("R", CultureInfo.InvariantCulture);
            return s.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? s + ".0" : s;
        }
        static string Num(float f)
        {
            string s = f.ToString("R", CultureInfo.InvariantCulture);
            return s.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? s + ".0" : s;
        }
        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default: if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c); break;
                }
            }
            sb.Append('"');
        }

        // ---- reading: fields the JSON names are overwritten, the others keep their values ----
        static void ReadObject(JsonElement e, ref object target, Type type)
        {
            if (type == typeof(Rect))
            {
                var r = (Rect)target;
                if (e.TryGetProperty("x", out JsonElement x) && x.ValueKind == JsonValueKind.Number) r.x = x.GetSingle();
                if (e.TryGetProperty("y", out JsonElement y) && y.ValueKind == JsonValueKind.Number) r.y = y.GetSingle();
                if (e.TryGetProperty("width", out JsonElement w) && w.ValueKind == JsonValueKind.Number) r.width = w.GetSingle();
                if (e.TryGetProperty("height", out JsonElement h) && h.ValueKind == JsonValueKind.Number) r.height = h.GetSingle();
                target = r;
                return;
            }
            foreach (FieldInfo f in Fields(type))
            {
                if (!e.TryGetProperty(f.Name, out JsonElement value)) continue;
                if (ReadValue(value, f.FieldType, f.GetValue(target), out object result)) f.SetValue(target, result);
            }
        }
        static bool ReadValue(JsonElement e, Type type, object current, out object result)
        {
            result = null;
            try
            {
                if (type == typeof(string))
                {
                    if (e.ValueKind != JsonValueKind.String) return false;
                    result = e.GetString();
                    return true;
                }
                if (type == typeof(bool))
                {
                    if (e.ValueKind != JsonValueKind.True && e.ValueKind != JsonValueKind.False) return false;
                    result = e.GetBoolean();
                    return true;
                }
                if (type.IsPrimitive || type.IsEnum)
                {
                    if (e.ValueKind != JsonValueKind.Number) return false;
                    Type t = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
                    object n = t == typeof(float) ? e.GetSingle() : t == typeof(double) ? e.GetDouble()
                        : e.TryGetInt64(out long l) ? Convert.ChangeType(l, t == typeof(char) ? typeof(ushort) : t, CultureInfo.InvariantCulture)
                        : Convert.ChangeType(Math.Truncate(e.GetDouble()), t == typeof(char) ? typeof(ushort) : t, CultureInfo.InvariantCulture);
                    if (t == typeof(char)) n = (char)(ushort)n;
                    result = type.IsEnum ? Enum.ToObject(type, n) : n;
                    return true;
                }
                if (typeof(Object).IsAssignableFrom(type)) return false;
                Type element = ElementOf(type);
                if (element != null)
                {
                    if (e.ValueKind != JsonValueKind.Array) return false;
                    var items = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                        items.Add(ReadValue(item, element, null, out object r) ? r : Default(element));
                    if (type.IsArray)
                    {
                        Array a = Array.CreateInstance(element, items.Count);
                        for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                        result = a;
                    }
                    else
                    {
                        var list = (IList)Activator.CreateInstance(type);
                        foreach (object item in items) list.Add(item);
                        result = list;
                    }
                    return true;
                }
                if (e.ValueKind != JsonValueKind.Object) return false;
                object target = current ?? Activator.CreateInstance(type, true);
                ReadObject(e, ref target, type);
                result = target;
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is InvalidCastException) { return false; }
        }
        static object Default(Type type)
        {
            if (type == typeof(string)) return "";
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (typeof(Object).IsAssignableFrom(type) || ElementOf(type) != null) return null;
            return Activator.CreateInstance(type, true);
        }
    }
}
