// Stand-in for GameDevWare.Serialization's EnumNumberSerializer: writes an enum as its number. Reads a
// number or a name. By default (no EnumSerializerFactory) an enum is written as its name.
using System;
using System.Globalization;

namespace GameDevWare.Serialization.Serializers
{
    public class EnumNumberSerializer : TypeSerializer
    {
        private readonly Type _enumType;

        public EnumNumberSerializer(Type enumType)
        {
            if (enumType == null || !enumType.IsEnum)
                throw new ArgumentException("An enum type is expected.", "enumType");
            _enumType = enumType;
        }

        public override Type SerializedType
        {
            get { return _enumType; }
        }

        public override object Deserialize(IJsonReader reader)
        {
            switch (reader.Token)
            {
                case JsonToken.Null:
                case JsonToken.Undefined:
                    return Activator.CreateInstance(_enumType);
                case JsonToken.StringLiteral:
                    return Enum.Parse(_enumType, reader.Value.AsString, true);
                case JsonToken.Number:
                    return Enum.ToObject(_enumType, reader.Value.AsInt64);
                default:
                    throw JsonSerializationException.UnexpectedToken(reader, JsonToken.Number, JsonToken.StringLiteral);
            }
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            writer.WriteNumber(Convert.ToInt64(value, CultureInfo.InvariantCulture));
        }
    }

    internal sealed class EnumStringSerializer : EnumNumberSerializer
    {
        public EnumStringSerializer(Type enumType)
            : base(enumType)
        {
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            writer.WriteString(value.ToString());
        }
    }
}
