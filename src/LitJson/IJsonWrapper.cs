using System.Collections;
using System.Collections.Specialized;

namespace LitJson
{
    /// <summary>
    /// A JSON value that can be built by the mapper and written back out. Arrays are reached
    /// through IList and objects through IOrderedDictionary.
    /// </summary>
    public interface IJsonWrapper : IList, IOrderedDictionary
    {
        double GetDouble();

        void SetBoolean(bool val);
        void SetDouble(double val);
        void SetInt(int val);
        void SetJsonType(JsonType type);
        void SetLong(long val);
        void SetString(string val);

        string ToJson();
        void ToJson(JsonWriter writer);
    }
}
