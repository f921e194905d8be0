using System;

namespace LitJson
{
    /// <summary>
    /// Thrown for malformed JSON text, for values that cannot be mapped to the requested type,
    /// and for writer calls made out of order.
    /// </summary>
    public class JsonException : ApplicationException
    {
        public JsonException()
        {
        }

        public JsonException(string message) : base(message)
        {
        }

        public JsonException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
