// Stand-in for UnityEngine.JsonUtility (Unity is not on this machine): what the game's saves
// (LocalDataBase) and the race start's {"type":N} need. An object is one flat JSON object of its public
// and [SerializeField] fields, base class first, of the kinds those callers hold: int, long, float,
// bool, string, an enum (as its number), List<string> and List<int>; a null string is written "" and a
// null list []. Reading sets the fields the JSON names and leaves the others.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            var text = new MemoryStream();
            using (var w = new Utf8JsonWriter(text))
            {
                w.WriteStartObject();
                foreach (FieldInfo f in Stored(obj.GetType()))
                {
                    w.WritePropertyName(f.Name);
                    Write(w, f.GetValue(obj), f.FieldType);
                }
                w.WriteEndObject();
            }
            return Encoding.UTF8.GetString(text.ToArray());
        }

        public static T FromJson<T>(string json)
        {
            object obj = Activator.CreateInstance(typeof(T), true);
            FromJsonOverwrite(json, obj);
            return (T)obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                foreach (FieldInfo f in Stored(objectToOverwrite.GetType()))
                    if (doc.RootElement.TryGetProperty(f.Name, out JsonElement value))
                        f.SetValue(objectToOverwrite, Read(value, f.FieldType));
        }

        // The game's own classes' fields, from the furthest base down; the stand-in's classes hold none.
        static IEnumerable<FieldInfo> Stored(Type type)
        {
            var line = new List<Type>();
            for (Type t = type; t != typeof(object) && t.Assembly != typeof(JsonUtility).Assembly; t = t.BaseType) line.Insert(0, t);
            return line.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Kept(f.FieldType));
        }

        static bool Kept(Type t)
        {
            return t == typeof(int) || t == typeof(long) || t == typeof(float) || t == typeof(bool) || t == typeof(string) || t.IsEnum
                || t == typeof(List<string>) || t == typeof(List<int>);
        }

        static void Write(Utf8JsonWriter w, object value, Type t)
        {
            if (t == typeof(string)) w.WriteStringValue((string)value ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)value);
            else if (t == typeof(float)) w.WriteNumberValue((float)value);
            else if (t == typeof(List<string>))
            {
                w.WriteStartArray();
                foreach (string s in (List<string>)value ?? new List<string>()) w.WriteStringValue(s ?? "");
                w.WriteEndArray();
            }
            else if (t == typeof(List<int>))
            {
                w.WriteStartArray();
                foreach (int n in (List<int>)value ?? new List<int>()) w.WriteNumberValue(n);
                w.WriteEndArray();
            }
            else w.WriteNumberValue(Convert.ToInt64(value));
        }

        static object Read(JsonElement e, Type t)
        {
            if (t == typeof(string)) return e.GetString();
            if (t == typeof(bool)) return e.GetBoolean();
            if (t == typeof(float)) return e.GetSingle();
            if (t == typeof(int)) return e.GetInt32();
            if (t == typeof(long)) return e.GetInt64();
            if (t == typeof(List<string>)) return e.EnumerateArray().Select(x => x.GetString()).ToList();
            if (t == typeof(List<int>)) return e.EnumerateArray().Select(x => x.GetInt32()).ToList();
            return Enum.ToObject(t, e.GetInt64());
        }
    }
}
