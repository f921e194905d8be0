using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;

namespace LitJson
{
    /// <summary>
    /// One JSON value of any kind. Objects keep their keys in insertion order and can also be
    /// indexed by position; reading a key that is not there gives null. A JSON null inside an
    /// array or object is held as a C# null.
    /// </summary>
    public class JsonData : IJsonWrapper, IEquatable<JsonData>
    {
        private JsonType type;
        private bool boolValue;
        private int intValue;
        private long longValue;
        private double doubleValue;
        private string stringValue;
        private List<JsonData> list;
        private Dictionary<string, JsonData> dict;
        private List<string> keyOrder;

        #region Constructors

        public JsonData()
        {
        }

        internal JsonData(bool boolean)
        {
            SetBoolean(boolean);
        }

        internal JsonData(double number)
        {
            SetDouble(number);
        }

        internal JsonData(float number)
        {
            SetFloat(number);
        }

        internal JsonData(int number)
        {
            SetInt(number);
        }

        internal JsonData(long number)
        {
            SetLong(number);
        }

        internal JsonData(string str)
        {
            SetString(str);
        }

        #endregion

        #region Collection members

        /// <summary>
        /// Number of elements or properties; 0 for an unset value. Throws for a plain value.
        /// </summary>
        public int Count
        {
            get
            {
                switch (type)
                {
                    case JsonType.Array:
                        return list.Count;
                    case JsonType.Object:
                        return keyOrder.Count;
                    case JsonType.None:
                        return 0;
                    default:
                        throw new InvalidOperationException("The JsonData instance is not an array or an object");
                }
            }
        }

        /// <summary>
        /// Reading a missing key gives null. Setting a key turns an unset value into an object and
        /// adds or replaces the property.
        /// </summary>
        public JsonData this[string propName]
        {
            get
            {
                if (propName == null)
                {
                    throw new ArgumentNullException("propName");
                }
                if (type == JsonType.None)
                {
                    return null;
                }
                if (type != JsonType.Object)
                {
                    throw new InvalidOperationException("The JsonData instance is not an object, so it has no key '" + propName + "'");
                }
                JsonData value;
                dict.TryGetValue(propName, out value);
                return value;
            }
            set
            {
                if (propName == null)
                {
                    throw new ArgumentNullException("propName");
                }
                EnsureObject();
                if (!dict.ContainsKey(propName))
                {
                    keyOrder.Add(propName);
                }
                dict[propName] = value;
            }
        }

        /// <summary>
        /// An array's element, or an object's property value by position.
        /// </summary>
        public JsonData this[int index]
        {
            get
            {
                if (type == JsonType.Array)
                {
                    return list[index];
                }
                if (type == JsonType.Object)
                {
                    return dict[keyOrder[index]];
                }
                throw new InvalidOperationException("The JsonData instance is not an array or an object");
            }
            set
            {
                if (type == JsonType.None)
                {
                    SetJsonType(JsonType.Array);
                }
                if (type == JsonType.Array)
                {
                    list[index] = value;
                }
                else if (type == JsonType.Object)
                {
                    dict[keyOrder[index]] = value;
                }
                else
                {
                    throw new InvalidOperationException("The JsonData instance is not an array or an object");
                }
            }
        }

        /// <summary>
        /// Appends to an array (an unset value becomes one). Accepts JsonData, bool, numbers,
        /// strings and null. Returns the new element's index.
        /// </summary>
        internal int Add(object value)
        {
            JsonData data = ToJsonData(value);
            EnsureArray();
            list.Add(data);
            return list.Count - 1;
        }

        /// <summary>
        /// Empties an array or object; other values are left alone.
        /// </summary>
        public void Clear()
        {
            if (type == JsonType.Array)
            {
                list.Clear();
            }
            else if (type == JsonType.Object)
            {
                dict.Clear();
                keyOrder.Clear();
            }
        }

        /// <summary>
        /// For an object removes the property of that name; for an array the first equal element.
        /// </summary>
        internal bool Remove(object obj)
        {
            if (type == JsonType.Object)
            {
                string key = obj as string;
                if (key == null || !dict.Remove(key))
                {
                    return false;
                }
                keyOrder.Remove(key);
                return true;
            }
            if (type == JsonType.Array)
            {
                JsonData data = ToJsonData(obj);
                for (int i = 0; i < list.Count; i++)
                {
                    if (object.ReferenceEquals(list[i], data) || (list[i] != null && list[i].Equals(data)))
                    {
                        list.RemoveAt(i);
                        return true;
                    }
                }
                return false;
            }
            throw new InvalidOperationException("The JsonData instance is not an array or an object");
        }

        /// <summary>
        /// Removes an array element or an object property by position.
        /// </summary>
        public void RemoveAt(int index)
        {
            if (type == JsonType.Array)
            {
                list.RemoveAt(index);
            }
            else if (type == JsonType.Object)
            {
                string key = keyOrder[index];
                keyOrder.RemoveAt(index);
                dict.Remove(key);
            }
            else
            {
                throw new InvalidOperationException("The JsonData instance is not an array or an object");
            }
        }

        /// <summary>
        /// True when this is an object holding the key (even with a null value).
        /// </summary>
        internal bool ContainsKey(string key)
        {
            return type == JsonType.Object && key != null && dict.ContainsKey(key);
        }

        /// <summary>
        /// Changes the kind of value, starting from the new kind's empty or zero value.
        /// </summary>
        public void SetJsonType(JsonType type)
        {
            if (this.type == type)
            {
                return;
            }
            ResetValue();
            this.type = type;
            if (type == JsonType.Array)
            {
                list = new List<JsonData>();
            }
            else if (type == JsonType.Object)
            {
                dict = new Dictionary<string, JsonData>(StringComparer.Ordinal);
                keyOrder = new List<string>();
            }
        }

        /// <summary>
        /// The value of any number kind as a double.
        /// </summary>
        public double GetDouble()
        {
            switch (type)
            {
                case JsonType.Float:
                    return doubleValue;
                case JsonType.Int:
                    return intValue;
                case JsonType.Long:
                    return longValue;
                default:
                    throw new InvalidOperationException("The JsonData instance doesn't hold a number");
            }
        }

        public void SetBoolean(bool val)
        {
            SetJsonType(JsonType.Boolean);
            boolValue = val;
        }

        public void SetDouble(double val)
        {
            SetJsonType(JsonType.Float);
            doubleValue = val;
        }

        /// <summary>
        /// Stored as the double with the float's shortest text, so 0.1f stays 0.1.
        /// </summary>
        internal void SetFloat(float val)
        {
            SetJsonType(JsonType.Float);
            if (float.IsNaN(val) || float.IsInfinity(val))
            {
                doubleValue = val;
            }
            else
            {
                doubleValue = double.Parse(val.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }
        }

        public void SetInt(int val)
        {
            SetJsonType(JsonType.Int);
            intValue = val;
        }

        public void SetLong(long val)
        {
            SetJsonType(JsonType.Long);
            longValue = val;
        }

        public void SetString(string val)
        {
            SetJsonType(JsonType.String);
            stringValue = val;
        }

        /// <summary>
        /// This value as text: a string's own text, a number in invariant form, "True"/"False";
        /// empty for an unset value or a null string, JSON text for arrays and objects.
        /// </summary>
        internal string ValueStr()
        {
            string text = ToString();
            return text ?? string.Empty;
        }

        /// <summary>
        /// The given value's ValueStr, or empty when it is null (a missing key).
        /// </summary>
        public string ValueStr(JsonData data)
        {
            if (data == null)
            {
                return string.Empty;
            }
            return data.ValueStr();
        }

        /// <summary>
        /// Like ValueStr but "0" when the text would be empty or blank.
        /// </summary>
        internal string ValueStr_Zero()
        {
            string text = ValueStr();
            if (string.IsNullOrWhiteSpace(text))
            {
                return "0";
            }
            return text;
        }

        /// <summary>
        /// Like ValueStr(data) but "0" when the value is missing, empty or blank.
        /// </summary>
        public string ValueStr_Zero(JsonData data)
        {
            if (data == null)
            {
                return "0";
            }
            return data.ValueStr_Zero();
        }

        #endregion

        #region Output

        public string ToJson()
        {
            JsonWriter writer = new JsonWriter();
            WriteJson(this, writer);
            return writer.ToString();
        }

        public void ToJson(JsonWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            WriteJson(this, writer);
        }

        /// <summary>
        /// A string gives its text, numbers their invariant text, a boolean "True"/"False",
        /// arrays and objects their JSON, an unset value an empty string.
        /// </summary>
        public override string ToString()
        {
            switch (type)
            {
                case JsonType.String:
                    return stringValue ?? string.Empty;
                case JsonType.Int:
                    return intValue.ToString(CultureInfo.InvariantCulture);
                case JsonType.Long:
                    return longValue.ToString(CultureInfo.InvariantCulture);
                case JsonType.Float:
                    return doubleValue.ToString("R", CultureInfo.InvariantCulture);
                case JsonType.Boolean:
                    return boolValue ? "True" : "False";
                case JsonType.Array:
                case JsonType.Object:
                    return ToJson();
                default:
                    return string.Empty;
            }
        }

        internal static void WriteJson(JsonData data, JsonWriter writer)
        {
            if (data == null)
            {
                writer.Write((string)null);
                return;
            }
            switch (data.type)
            {
                case JsonType.String:
                    writer.Write(data.stringValue);
                    break;
                case JsonType.Int:
                    writer.Write(data.intValue);
                    break;
                case JsonType.Long:
                    writer.Write(data.longValue);
                    break;
                case JsonType.Float:
                    writer.Write(data.doubleValue);
                    break;
                case JsonType.Boolean:
                    writer.Write(data.boolValue);
                    break;
                case JsonType.Array:
                    writer.WriteArrayStart();
                    foreach (JsonData item in data.list)
                    {
                        WriteJson(item, writer);
                    }
                    writer.WriteArrayEnd();
                    break;
                case JsonType.Object:
                    writer.WriteObjectStart();
                    foreach (string key in data.keyOrder)
                    {
                        writer.WritePropertyName(key);
                        WriteJson(data.dict[key], writer);
                    }
                    writer.WriteObjectEnd();
                    break;
                default:
                    writer.Write((string)null);
                    break;
            }
        }

        #endregion

        #region Equality

        /// <summary>
        /// Same kind and value; arrays and objects are compared element by element.
        /// </summary>
        public bool Equals(JsonData x)
        {
            if (x == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, x))
            {
                return true;
            }
            if (x.type != type)
            {
                return false;
            }
            switch (type)
            {
                case JsonType.None:
                    return true;
                case JsonType.String:
                    return string.Equals(stringValue, x.stringValue, StringComparison.Ordinal);
                case JsonType.Int:
                    return intValue == x.intValue;
                case JsonType.Long:
                    return longValue == x.longValue;
                case JsonType.Float:
                    return doubleValue.Equals(x.doubleValue);
                case JsonType.Boolean:
                    return boolValue == x.boolValue;
                case JsonType.Array:
                    if (list.Count != x.list.Count)
                    {
                        return false;
                    }
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (!ItemEquals(list[i], x.list[i]))
                        {
                            return false;
                        }
                    }
                    return true;
                case JsonType.Object:
                    if (keyOrder.Count != x.keyOrder.Count)
                    {
                        return false;
                    }
                    foreach (KeyValuePair<string, JsonData> pair in dict)
                    {
                        JsonData other;
                        if (!x.dict.TryGetValue(pair.Key, out other) || !ItemEquals(pair.Value, other))
                        {
                            return false;
                        }
                    }
                    return true;
            }
            return false;
        }

        private static bool ItemEquals(JsonData a, JsonData b)
        {
            if (a == null)
            {
                return b == null;
            }
            return a.Equals(b);
        }

        #endregion

        #region Conversions

        public static implicit operator JsonData(bool data)
        {
            return new JsonData(data);
        }

        public static implicit operator JsonData(double data)
        {
            return new JsonData(data);
        }

        public static implicit operator JsonData(float data)
        {
            return new JsonData(data);
        }

        public static implicit operator JsonData(int data)
        {
            return new JsonData(data);
        }

        public static implicit operator JsonData(long data)
        {
            return new JsonData(data);
        }

        /// <summary>
        /// A null string gives a null JsonData, which is written as JSON null.
        /// </summary>
        public static implicit operator JsonData(string data)
        {
            if (data == null)
            {
                return null;
            }
            return new JsonData(data);
        }

        public static explicit operator bool(JsonData data)
        {
            if (data == null || data.type != JsonType.Boolean)
            {
                throw new InvalidCastException("Instance of JsonData doesn't hold a boolean");
            }
            return data.boolValue;
        }

        public static explicit operator double(JsonData data)
        {
            CheckNumber(data, "a double");
            return data.GetDouble();
        }

        public static explicit operator float(JsonData data)
        {
            CheckNumber(data, "a float");
            return (float)data.GetDouble();
        }

        public static explicit operator int(JsonData data)
        {
            CheckNumber(data, "an int");
            switch (data.type)
            {
                case JsonType.Int:
                    return data.intValue;
                case JsonType.Long:
                    return checked((int)data.longValue);
                default:
                    return checked((int)data.doubleValue);
            }
        }

        public static explicit operator long(JsonData data)
        {
            CheckNumber(data, "a long");
            switch (data.type)
            {
                case JsonType.Int:
                    return data.intValue;
                case JsonType.Long:
                    return data.longValue;
                default:
                    return checked((long)data.doubleValue);
            }
        }

        /// <summary>
        /// A string's text; numbers and booleans give their ToString text; null gives null.
        /// </summary>
        public static explicit operator string(JsonData data)
        {
            if (data == null)
            {
                return null;
            }
            if (data.type == JsonType.String)
            {
                return data.stringValue;
            }
            if (data.type == JsonType.Array || data.type == JsonType.Object || data.type == JsonType.None)
            {
                throw new InvalidCastException("Instance of JsonData doesn't hold a string");
            }
            return data.ToString();
        }

        private static void CheckNumber(JsonData data, string what)
        {
            if (data == null || (data.type != JsonType.Int && data.type != JsonType.Long && data.type != JsonType.Float))
            {
                throw new InvalidCastException("Instance of JsonData doesn't hold " + what);
            }
        }

        /// <summary>
        /// Wraps a plain value for storing in an array or object; null stays null.
        /// </summary>
        internal static JsonData ToJsonData(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            JsonData data = obj as JsonData;
            if (data != null)
            {
                return data;
            }
            if (obj is string)
            {
                return new JsonData((string)obj);
            }
            if (obj is bool)
            {
                return new JsonData((bool)obj);
            }
            if (obj is int)
            {
                return new JsonData((int)obj);
            }
            if (obj is long)
            {
                return new JsonData((long)obj);
            }
            if (obj is double)
            {
                return new JsonData((double)obj);
            }
            if (obj is float)
            {
                return new JsonData((float)obj);
            }
            if (obj is byte || obj is sbyte || obj is short || obj is ushort || obj is char)
            {
                return new JsonData(Convert.ToInt32(obj, CultureInfo.InvariantCulture));
            }
            if (obj is uint)
            {
                return new JsonData((long)(uint)obj);
            }
            if (obj is decimal)
            {
                return new JsonData((double)(decimal)obj);
            }
            throw new ArgumentException("Unable to wrap a value of type " + obj.GetType() + " with JsonData");
        }

        #endregion

        #region Internal helpers

        private void ResetValue()
        {
            boolValue = false;
            intValue = 0;
            longValue = 0;
            doubleValue = 0;
            stringValue = null;
            list = null;
            dict = null;
            keyOrder = null;
        }

        private void EnsureArray()
        {
            if (type == JsonType.None)
            {
                SetJsonType(JsonType.Array);
            }
            if (type != JsonType.Array)
            {
                throw new InvalidOperationException("The JsonData instance has to be an array");
            }
        }

        private void EnsureObject()
        {
            if (type == JsonType.None)
            {
                SetJsonType(JsonType.Object);
            }
            if (type != JsonType.Object)
            {
                throw new InvalidOperationException("The JsonData instance has to be an object");
            }
        }

        private IEnumerable<KeyValuePair<string, JsonData>> Pairs()
        {
            foreach (string key in keyOrder)
            {
                yield return new KeyValuePair<string, JsonData>(key, dict[key]);
            }
        }

        private List<KeyValuePair<string, JsonData>> PairList()
        {
            return new List<KeyValuePair<string, JsonData>>(Pairs());
        }

        #endregion

        #region Enumeration

        /// <summary>
        /// Arrays give their elements, objects KeyValuePair&lt;string, JsonData&gt; in key order,
        /// other values nothing.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            if (type == JsonType.Array)
            {
                return list.GetEnumerator();
            }
            if (type == JsonType.Object)
            {
                return PairList().GetEnumerator();
            }
            return new List<JsonData>().GetEnumerator();
        }

        /// <summary>
        /// Gives DictionaryEntry items, key order kept.
        /// </summary>
        private sealed class EntryEnumerator : IDictionaryEnumerator
        {
            private readonly IEnumerator<KeyValuePair<string, JsonData>> inner;

            public EntryEnumerator(IEnumerator<KeyValuePair<string, JsonData>> inner)
            {
                this.inner = inner;
            }

            public DictionaryEntry Entry
            {
                get { return new DictionaryEntry(inner.Current.Key, inner.Current.Value); }
            }

            public object Key
            {
                get { return inner.Current.Key; }
            }

            public object Value
            {
                get { return inner.Current.Value; }
            }

            public object Current
            {
                get { return Entry; }
            }

            public bool MoveNext()
            {
                return inner.MoveNext();
            }

            public void Reset()
            {
                inner.Reset();
            }
        }

        #endregion

        #region ICollection

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            if (type == JsonType.Array)
            {
                ((ICollection)list).CopyTo(array, index);
            }
            else if (type == JsonType.Object)
            {
                ((ICollection)PairList()).CopyTo(array, index);
            }
        }

        #endregion

        #region IList

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        bool IList.IsReadOnly
        {
            get { return false; }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = ToJsonData(value); }
        }

        int IList.Add(object value)
        {
            return Add(value);
        }

        bool IList.Contains(object value)
        {
            if (type != JsonType.Array)
            {
                return false;
            }
            return IndexOfItem(ToJsonData(value)) >= 0;
        }

        int IList.IndexOf(object value)
        {
            if (type != JsonType.Array)
            {
                return -1;
            }
            return IndexOfItem(ToJsonData(value));
        }

        void IList.Insert(int index, object value)
        {
            EnsureArray();
            list.Insert(index, ToJsonData(value));
        }

        void IList.Remove(object value)
        {
            Remove(value);
        }

        private int IndexOfItem(JsonData data)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (ItemEquals(list[i], data))
                {
                    return i;
                }
            }
            return -1;
        }

        #endregion

        #region IDictionary and IOrderedDictionary

        bool IDictionary.IsFixedSize
        {
            get { return false; }
        }

        bool IDictionary.IsReadOnly
        {
            get { return false; }
        }

        ICollection IDictionary.Keys
        {
            get
            {
                if (type != JsonType.Object)
                {
                    return new List<string>();
                }
                return new List<string>(keyOrder);
            }
        }

        ICollection IDictionary.Values
        {
            get
            {
                List<JsonData> values = new List<JsonData>();
                if (type == JsonType.Object)
                {
                    foreach (string key in keyOrder)
                    {
                        values.Add(dict[key]);
                    }
                }
                return values;
            }
        }

        object IDictionary.this[object key]
        {
            get
            {
                string name = key as string;
                if (name == null || type != JsonType.Object)
                {
                    return null;
                }
                return this[name];
            }
            set
            {
                this[KeyString(key)] = ToJsonData(value);
            }
        }

        object IOrderedDictionary.this[int index]
        {
            get { return this[index]; }
            set { this[index] = ToJsonData(value); }
        }

        void IDictionary.Add(object key, object value)
        {
            string name = KeyString(key);
            EnsureObject();
            if (dict.ContainsKey(name))
            {
                throw new ArgumentException("An item with the key '" + name + "' has already been added");
            }
            this[name] = ToJsonData(value);
        }

        /// <summary>
        /// False for anything but an object holding the key.
        /// </summary>
        bool IDictionary.Contains(object key)
        {
            return ContainsKey(key as string);
        }

        void IDictionary.Remove(object key)
        {
            if (type == JsonType.Object)
            {
                Remove(key);
            }
        }

        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            return ((IOrderedDictionary)this).GetEnumerator();
        }

        IDictionaryEnumerator IOrderedDictionary.GetEnumerator()
        {
            if (type != JsonType.Object)
            {
                return new EntryEnumerator(new List<KeyValuePair<string, JsonData>>().GetEnumerator());
            }
            return new EntryEnumerator(PairList().GetEnumerator());
        }

        void IOrderedDictionary.Insert(int index, object key, object value)
        {
            string name = KeyString(key);
            EnsureObject();
            if (dict.ContainsKey(name))
            {
                throw new ArgumentException("An item with the key '" + name + "' has already been added");
            }
            keyOrder.Insert(index, name);
            dict[name] = ToJsonData(value);
        }

        private static string KeyString(object key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            return Convert.ToString(key, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
