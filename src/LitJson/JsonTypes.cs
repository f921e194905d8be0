/*
 * Declares LitJson's shared types: parser context states, delegate shapes for custom export and
 * import of values, the JSON value kinds, and reflection metadata for one member.
 */
using System;
using System.Reflection;

namespace LitJson
{
    internal enum Condition
    {
        InArray = 0,
        InObject = 1,
        NotAProperty = 2,
        Property = 3,
        Value = 4,
    }

    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate object ImporterFunc(object input);
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    public enum JsonType
    {
        None = 0,
        Object = 1,
        Array = 2,
        String = 3,
        Int = 4,
        Long = 5,
        Float = 6,
        Boolean = 7,
    }

    internal struct PropertyMetadata
    {
        /// <summary>
        /// Stored as MemberInfo, so reading a value requires casting to the concrete field or
        /// property type.
        /// </summary>
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }

    public delegate IJsonWrapper WrapperFactory();
}
