using System;

namespace LitJson
{
    /// <summary>
    /// Thrown for malformed JSON text, for values that cannot be mapped to the requested type,
    /// and for writer calls made out of order.
    /// </summary>
    internal class JsonException : ApplicationException
    {
        internal JsonException()
        {
        }

        internal JsonException(string message) : base(message)
        {
        }

        internal JsonException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
