// Stand-in for GameDevWare.Serialization's IJsonReader: a reader that steps token by token through JSON
// (or MessagePack) input. Value is the current token's value: a member's name, a string, a number, a
// boolean, or null for the other tokens. The Read* helpers check the current token and may step past it.
using System;
using System.Globalization;

namespace GameDevWare.Serialization
{
    public interface IJsonReader
    {
        SerializationContext Context { get; }

        JsonToken Token { get; }

        ValueInfo Value { get; }

        // Steps to the next token; false at the end of the input.
        bool NextToken();
    }

    public sealed class ValueInfo
    {
        public object Raw { get; internal set; }

        public Type Type
        {
            get { return Raw == null ? typeof(object) : Raw.GetType(); }
        }

        public string AsString
        {
            get
            {
                if (Raw is bool)
                    return (bool)Raw ? "true" : "false";
                return Raw == null ? null : Convert.ToString(Raw, CultureInfo.InvariantCulture);
            }
        }

        public bool AsBoolean
        {
            get
            {
                if (Raw is bool)
                    return (bool)Raw;
                if (Raw is string)
                    return string.Equals((string)Raw, "true", StringComparison.OrdinalIgnoreCase) || (string)Raw == "1";
                return Convert.ToDouble(Numeric, CultureInfo.InvariantCulture) != 0;
            }
        }

        public int AsInt32
        {
            get { return Convert.ToInt32(Numeric, CultureInfo.InvariantCulture); }
        }

        public long AsInt64
        {
            get { return Convert.ToInt64(Numeric, CultureInfo.InvariantCulture); }
        }

        public float AsSingle
        {
            get { return Convert.ToSingle(Numeric, CultureInfo.InvariantCulture); }
        }

        public double AsDouble
        {
            get { return Convert.ToDouble(Numeric, CultureInfo.InvariantCulture); }
        }

        private object Numeric
        {
            get
            {
                var text = Raw as string;
                if (text == null)
                    return Raw ?? 0L;
                long integer;
                if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer))
                    return integer;
                return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
        }
    }

    public static class JsonReaderExtensions
    {
        public static int ReadInt32(this IJsonReader reader, bool nextToken)
        {
            if (reader.Token != JsonToken.Number && reader.Token != JsonToken.StringLiteral)
                throw JsonSerializationException.UnexpectedToken(reader, JsonToken.Number);
            int value = reader.Value.AsInt32;
            if (nextToken)
                reader.NextToken();
            return value;
        }

        public static void ReadObjectBegin(this IJsonReader reader, bool nextToken)
        {
            Expect(reader, JsonToken.BeginObject, nextToken);
        }

        public static void ReadObjectEnd(this IJsonReader reader, bool nextToken)
        {
            Expect(reader, JsonToken.EndOfObject, nextToken);
        }

        // Reads the current value with the serializer for the given type.
        public static object ReadValue(this IJsonReader reader, Type valueType, bool nextToken)
        {
            var value = reader.Context.GetSerializerForType(valueType).Deserialize(reader);
            if (nextToken)
                reader.NextToken();
            return value;
        }

        // Steps to the next item of an object or array: false on its end token; the input may not end first.
        internal static bool NextIn(this IJsonReader reader, JsonToken endToken)
        {
            if (!reader.NextToken())
                throw JsonSerializationException.UnexpectedToken(reader, endToken);
            return reader.Token != endToken;
        }

        private static void Expect(IJsonReader reader, JsonToken token, bool nextToken)
        {
            if (reader.Token != token)
                throw JsonSerializationException.UnexpectedToken(reader, token);
            if (nextToken)
                reader.NextToken();
        }
    }
}
