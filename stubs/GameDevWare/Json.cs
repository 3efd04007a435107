// Stand-in for GameDevWare.Serialization's Json: writes a value as JSON text and reads JSON text into a
// value of the given type, through the context's serializers.
using System.Text;

namespace GameDevWare.Serialization
{
    public static class Json
    {
        public static readonly Encoding DefaultEncoding = new UTF8Encoding(false);

        public static string SerializeToString<T>(T objectToSerialize, SerializationContext context = null)
        {
            var writer = new JsonStringBuilderWriter(new StringBuilder(), context);
            writer.WriteValue(objectToSerialize, typeof(T));
            writer.Flush();
            return writer.ToString();
        }

        public static T Deserialize<T>(string jsonString, SerializationContext context = null)
        {
            return ReadRoot<T>(new JsonStringReader(jsonString, context));
        }

        internal static T ReadRoot<T>(IJsonReader reader)
        {
            if (!reader.NextToken())
                throw JsonSerializationException.UnexpectedToken(reader, JsonToken.BeginObject);
            var value = reader.ReadValue(typeof(T), false);
            return value == null ? default(T) : (T)value;
        }
    }
}
