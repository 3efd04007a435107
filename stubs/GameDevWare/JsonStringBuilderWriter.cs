// Stand-in for GameDevWare.Serialization's JsonStringBuilderWriter: writes JSON text into a
// StringBuilder (indented under PrettyPrint). Hands on to Newtonsoft.Json's writer.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using NJ = Newtonsoft.Json;

namespace GameDevWare.Serialization
{
    public class JsonStringBuilderWriter : IJsonWriter
    {
        private readonly StringBuilder _builder;
        private readonly NJ.JsonTextWriter _writer;

        public JsonStringBuilderWriter(StringBuilder stringBuilder, SerializationContext context)
        {
            if (stringBuilder == null)
                throw new ArgumentNullException("stringBuilder");
            _builder = stringBuilder;
            Context = context ?? new SerializationContext();
            _writer = new NJ.JsonTextWriter(new StringWriter(stringBuilder, CultureInfo.InvariantCulture));
            if ((Context.Options & SerializationOptions.PrettyPrint) != 0)
                _writer.Formatting = NJ.Formatting.Indented;
        }

        public SerializationContext Context { get; private set; }

        public void Flush()
        {
            _writer.Flush();
        }

        public void WriteObjectBegin(int numberOfMembers)
        {
            _writer.WriteStartObject();
        }

        public void WriteObjectEnd()
        {
            _writer.WriteEndObject();
        }

        public void WriteArrayBegin(int numberOfMembers)
        {
            _writer.WriteStartArray();
        }

        public void WriteArrayEnd()
        {
            _writer.WriteEndArray();
        }

        public void WriteMember(string memberName)
        {
            _writer.WritePropertyName(memberName);
        }

        public void WriteString(string value)
        {
            _writer.WriteValue(value);
        }

        public void WriteBoolean(bool value)
        {
            _writer.WriteValue(value);
        }

        public void WriteNumber(int number)
        {
            _writer.WriteValue(number);
        }

        public void WriteNumber(long number)
        {
            _writer.WriteValue(number);
        }

        public void WriteNumber(float number)
        {
            _writer.WriteValue(number);
        }

        public void WriteNumber(double number)
        {
            _writer.WriteValue(number);
        }

        public void WriteNull()
        {
            _writer.WriteNull();
        }

        public override string ToString()
        {
            _writer.Flush();
            return _builder.ToString();
        }
    }
}
