// Stand-in for GameDevWare.Serialization's JsonSerializationException: the error of a reader or
// serializer that meets input it can't read.
using System;

namespace GameDevWare.Serialization
{
    public class JsonSerializationException : Exception
    {
        public JsonSerializationException(string message)
            : base(message)
        {
        }

        public static JsonSerializationException UnexpectedToken(IJsonReader reader, params JsonToken[] expectedTokens)
        {
            return new JsonSerializationException(string.Format("Unexpected token '{0}', expected '{1}'.",
                reader.Token, string.Join("' or '", expectedTokens)));
        }
    }
}
