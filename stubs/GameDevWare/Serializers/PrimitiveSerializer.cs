// Stand-in for GameDevWare.Serialization's serializers of strings, booleans, chars, numbers and dates
// (and of nullables of them). A number may come as a string and a string as a number.
using System;
using System.Globalization;

namespace GameDevWare.Serialization.Serializers
{
    internal sealed class PrimitiveSerializer : TypeSerializer
    {
        private readonly Type _type;
        private readonly TypeCode _code;

        public PrimitiveSerializer(Type type)
        {
            _type = type;
            _code = Type.GetTypeCode(type);
        }

        public static bool Supports(Type type)
        {
            var code = Type.GetTypeCode(type);
            return code != TypeCode.Object && code != TypeCode.Empty && code != TypeCode.DBNull;
        }

        public override Type SerializedType
        {
            get { return _type; }
        }

        public override object Deserialize(IJsonReader reader)
        {
            switch (reader.Token)
            {
                case JsonToken.Null:
                case JsonToken.Undefined:
                    return _code == TypeCode.String ? null : Activator.CreateInstance(_type);
                case JsonToken.Number:
                case JsonToken.StringLiteral:
                case JsonToken.Boolean:
                    break;
                default:
                    throw JsonSerializationException.UnexpectedToken(reader, JsonToken.Number, JsonToken.StringLiteral, JsonToken.Boolean);
            }
            var value = reader.Value;
            switch (_code)
            {
                case TypeCode.String:
                    return value.AsString;
                case TypeCode.Boolean:
                    return value.AsBoolean;
                case TypeCode.Char:
                    var text = value.AsString;
                    return string.IsNullOrEmpty(text) ? '\0' : text[0];
                case TypeCode.DateTime:
                    return DateTime.Parse(value.AsString, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                case TypeCode.Int32:
                    return value.AsInt32;
                case TypeCode.Int64:
                    return value.AsInt64;
                case TypeCode.Single:
                    return value.AsSingle;
                case TypeCode.Double:
                    return value.AsDouble;
                default:
                    return Convert.ChangeType(value.Raw is string ? value.AsDouble : value.Raw, _type, CultureInfo.InvariantCulture);
            }
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            switch (_code)
            {
                case TypeCode.String:
                case TypeCode.Char:
                    writer.WriteString(value.ToString());
                    break;
                case TypeCode.Boolean:
                    writer.WriteBoolean((bool)value);
                    break;
                case TypeCode.DateTime:
                    writer.WriteString(((DateTime)value).ToString("o", CultureInfo.InvariantCulture));
                    break;
                case TypeCode.Single:
                    writer.WriteNumber((float)value);
                    break;
                case TypeCode.Double:
                // A decimal is written here as a double, so digits beyond a double's precision are
                // lost, whereas the library's IJsonWriter has a WriteNumber overload for decimal.
                case TypeCode.Decimal:
                    writer.WriteNumber(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    break;
                case TypeCode.Int64:
                case TypeCode.UInt32:
                // A UInt64 is written here as an Int64, so any value above 9223372036854775807
                // makes Convert.ToInt64 throw OverflowException, whereas the library's IJsonWriter
                // has a WriteNumber overload for ulong.
                case TypeCode.UInt64:
                    writer.WriteNumber(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                    break;
                default:
                    writer.WriteNumber(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                    break;
            }
        }
    }

    internal sealed class NullableSerializer : TypeSerializer
    {
        private readonly Type _type;
        private readonly Type _underlyingType;

        public NullableSerializer(Type type)
        {
            _type = type;
            _underlyingType = Nullable.GetUnderlyingType(type);
        }

        public override Type SerializedType
        {
            get { return _type; }
        }

        public override object Deserialize(IJsonReader reader)
        {
            if (reader.Token == JsonToken.Null || reader.Token == JsonToken.Undefined)
                return null;
            return reader.ReadValue(_underlyingType, false);
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            writer.WriteValue(value, _underlyingType);
        }
    }
}
