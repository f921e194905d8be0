using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace LitJson
{
    /// <summary>
    /// One JSON value: an object (keys in their order, also reached by position), an array, or a
    /// string, number or boolean. Reading a key that is not there gives null; so does a JSON null.
    /// </summary>
    public class JsonData : IDictionary
    {
        internal object value;
        internal List<JsonData> list;
        internal OrderedDictionary<string, JsonData> dict;

        /// <summary>
        /// Number of elements or properties; 0 for any other value.
        /// </summary>
        public int Count
        {
            get
            {
                if (list != null)
                {
                    return list.Count;
                }
                return dict != null ? dict.Count : 0;
            }
        }

        /// <summary>
        /// Setting a key makes this value an object and adds or replaces the property.
        /// </summary>
        public JsonData this[string propName]
        {
            get
            {
                JsonData data = null;
                if (dict != null)
                {
                    dict.TryGetValue(propName, out data);
                }
                return data;
            }
            set
            {
                if (dict == null)
                {
                    dict = new OrderedDictionary<string, JsonData>();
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
                if (list != null)
                {
                    return list[index];
                }
                return dict.GetAt(index).Value;
            }
        }

        /// <summary>
        /// The text of data, or empty when it is null (a missing key).
        /// </summary>
        public string ValueStr(JsonData data)
        {
            return data == null ? string.Empty : data.ToString();
        }

        /// <summary>
        /// Like ValueStr but "0" when the text would be empty or blank.
        /// </summary>
        public string ValueStr_Zero(JsonData data)
        {
            string text = ValueStr(data);
            return string.IsNullOrWhiteSpace(text) ? "0" : text;
        }

        /// <summary>
        /// A string's text, a number's invariant text, "True" / "False"; an array or object as
        /// JSON text; an unset value empty.
        /// </summary>
        public override string ToString()
        {
            if (list != null || dict != null)
            {
                return JsonMapper.ToJson(this);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static implicit operator JsonData(int data)
        {
            return new JsonData { value = data };
        }

        public static implicit operator JsonData(string data)
        {
            return new JsonData { value = data };
        }

        // ActivityOnlineCtl looks an answer's keys up through IDictionary. These members act on
        // the object's properties; a value that is not an object has none.
        private IDictionary Props { get { return dict ?? new OrderedDictionary<string, JsonData>(); } }

        bool IDictionary.IsFixedSize { get { return Props.IsFixedSize; } }
        bool IDictionary.IsReadOnly { get { return Props.IsReadOnly; } }
        ICollection IDictionary.Keys { get { return Props.Keys; } }
        ICollection IDictionary.Values { get { return Props.Values; } }
        object IDictionary.this[object key] { get { return Props[key]; } set { Props[key] = value; } }
        void IDictionary.Add(object key, object value) { Props.Add(key, value); }
        void IDictionary.Clear() { Props.Clear(); }
        bool IDictionary.Contains(object key) { return Props.Contains(key); }
        IDictionaryEnumerator IDictionary.GetEnumerator() { return Props.GetEnumerator(); }
        void IDictionary.Remove(object key) { Props.Remove(key); }
        int ICollection.Count { get { return Props.Count; } }
        bool ICollection.IsSynchronized { get { return Props.IsSynchronized; } }
        object ICollection.SyncRoot { get { return Props.SyncRoot; } }
        void ICollection.CopyTo(Array array, int index) { Props.CopyTo(array, index); }
        IEnumerator IEnumerable.GetEnumerator() { return Props.GetEnumerator(); }
    }
}
