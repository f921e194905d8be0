using System;
using System.Buffers;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace LitJson
{
    /// <summary>
    /// Streams JSON text token by token. The text itself is produced by System.Text.Json's
    /// Utf8JsonWriter; this class checks the order of the calls and hands the finished text on to
    /// a StringBuilder. Numbers are always written with the invariant culture.
    /// </summary>
    public class JsonWriter
    {
        /// <summary>
        /// One open level of output: the root, an array or an object.
        /// </summary>
        private sealed class Frame
        {
            public bool InArray;
            public bool InObject;
            public bool ExpectingValue;
        }

        private readonly StringBuilder builder;
        private readonly Stack<Frame> frames = new Stack<Frame>();

        private ArrayBufferWriter<byte> buffer;
        private Utf8JsonWriter utf8;
        private bool hasReachedEnd;

        internal JsonWriter() : this(new StringBuilder())
        {
        }

        internal JsonWriter(StringBuilder sb)
        {
            if (sb == null)
            {
                throw new ArgumentNullException("sb");
            }
            builder = sb;
            frames.Push(new Frame());
        }

        /// <summary>
        /// Hands everything written so far on to the StringBuilder.
        /// </summary>
        internal void Flush()
        {
            if (utf8 == null)
            {
                return;
            }
            utf8.Flush();
            if (buffer.WrittenCount > 0)
            {
                builder.Append(Encoding.UTF8.GetString(buffer.WrittenSpan));
                buffer.ResetWrittenCount();
            }
        }

        /// <summary>
        /// The text written so far.
        /// </summary>
        public override string ToString()
        {
            Flush();
            return builder.ToString();
        }

        internal void WriteArrayStart()
        {
            DoValidation(Condition.Value);
            Output().WriteStartArray();
            frames.Push(new Frame { InArray = true });
        }

        internal void WriteArrayEnd()
        {
            DoValidation(Condition.InArray);
            Output().WriteEndArray();
            PopFrame();
            ValueDone();
        }

        internal void WriteObjectStart()
        {
            DoValidation(Condition.Value);
            Output().WriteStartObject();
            frames.Push(new Frame { InObject = true });
        }

        internal void WriteObjectEnd()
        {
            DoValidation(Condition.InObject);
            Output().WriteEndObject();
            PopFrame();
            ValueDone();
        }

        internal void WritePropertyName(string propertyName)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException("propertyName");
            }
            DoValidation(Condition.Property);
            Output().WritePropertyName(propertyName);
            frames.Peek().ExpectingValue = true;
        }

        /// <summary>
        /// A null string is written as JSON null.
        /// </summary>
        internal void Write(string str)
        {
            DoValidation(Condition.Value);
            if (str == null)
            {
                Output().WriteNullValue();
            }
            else
            {
                Output().WriteStringValue(str);
            }
            ValueDone();
        }

        internal void Write(bool boolean)
        {
            DoValidation(Condition.Value);
            Output().WriteBooleanValue(boolean);
            ValueDone();
        }

        internal void Write(int number)
        {
            DoValidation(Condition.Value);
            Output().WriteNumberValue(number);
            ValueDone();
        }

        internal void Write(long number)
        {
            DoValidation(Condition.Value);
            Output().WriteNumberValue(number);
            ValueDone();
        }

        internal void Write(ulong number)
        {
            DoValidation(Condition.Value);
            Output().WriteNumberValue(number);
            ValueDone();
        }

        internal void Write(decimal number)
        {
            DoValidation(Condition.Value);
            Output().WriteNumberValue(number);
            ValueDone();
        }

        /// <summary>
        /// Written in round-trip form with a ".0" added to whole values, so the number reads back
        /// as a Float. NaN and infinities, which JSON has no number for, are written as strings.
        /// </summary>
        internal void Write(double number)
        {
            DoValidation(Condition.Value);
            if (double.IsNaN(number) || double.IsInfinity(number))
            {
                Output().WriteStringValue(number.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                Output().WriteRawValue(FormatDouble(number), true);
            }
            ValueDone();
        }

        /// <summary>
        /// Like Write(double) but with the shortest text that gives the same float back.
        /// </summary>
        internal void Write(float number)
        {
            DoValidation(Condition.Value);
            if (float.IsNaN(number) || float.IsInfinity(number))
            {
                Output().WriteStringValue(number.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                Output().WriteRawValue(FormatFloat(number), true);
            }
            ValueDone();
        }

        internal static string FormatDouble(double number)
        {
            return AddFraction(number.ToString("R", CultureInfo.InvariantCulture));
        }

        internal static string FormatFloat(float number)
        {
            return AddFraction(number.ToString("R", CultureInfo.InvariantCulture));
        }

        private static string AddFraction(string text)
        {
            if (text.IndexOf('.') < 0 && text.IndexOf('E') < 0 && text.IndexOf('e') < 0)
            {
                return text + ".0";
            }
            return text;
        }

        private Utf8JsonWriter Output()
        {
            if (utf8 == null)
            {
                buffer = new ArrayBufferWriter<byte>();
                JsonWriterOptions options = new JsonWriterOptions();
                options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
                utf8 = new Utf8JsonWriter(buffer, options);
            }
            return utf8;
        }

        private void PopFrame()
        {
            if (frames.Count > 1)
            {
                frames.Pop();
            }
        }

        private void ValueDone()
        {
            Frame frame = frames.Peek();
            frame.ExpectingValue = false;
            if (frames.Count == 1)
            {
                // The root value is complete.
                hasReachedEnd = true;
                Flush();
            }
        }

        private void DoValidation(Condition cond)
        {
            if (hasReachedEnd)
            {
                throw new JsonException("A complete JSON symbol has already been written");
            }
            Frame frame = frames.Peek();
            switch (cond)
            {
                case Condition.InArray:
                    if (!frame.InArray)
                    {
                        throw new JsonException("Can't close an array here");
                    }
                    break;
                case Condition.InObject:
                    if (!frame.InObject || frame.ExpectingValue)
                    {
                        throw new JsonException("Can't close an object here");
                    }
                    break;
                case Condition.Property:
                    if (!frame.InObject || frame.ExpectingValue)
                    {
                        throw new JsonException("Can't add a property here");
                    }
                    break;
                case Condition.NotAProperty:
                case Condition.Value:
                    if (frame.InObject && !frame.ExpectingValue)
                    {
                        throw new JsonException("Expected a property name before the value");
                    }
                    break;
            }
        }
    }
}
