// Stand-in for GameDevWare.Serialization's JsonStringReader: steps token by token through JSON text.
// Numbers read as long (whole numbers) or double. Hands on to Newtonsoft.Json's reader.
using System;
using System.IO;
using System.Numerics;
using NJ = Newtonsoft.Json;

namespace GameDevWare.Serialization
{
    public class JsonStringReader : IJsonReader
    {
        private readonly NJ.JsonTextReader _reader;
        private readonly ValueInfo _value = new ValueInfo();

        public JsonStringReader(string jsonString, SerializationContext context)
        {
            Context = context ?? new SerializationContext();
            _reader = new NJ.JsonTextReader(new StringReader(jsonString ?? ""));
            _reader.DateParseHandling = NJ.DateParseHandling.None;
            _reader.FloatParseHandling = NJ.FloatParseHandling.Double;
        }

        public SerializationContext Context { get; private set; }

        public JsonToken Token { get; private set; }

        public ValueInfo Value
        {
            get { return _value; }
        }

        public bool NextToken()
        {
            do
            {
                bool read;
                try
                {
                    read = _reader.Read();
                }
                catch (NJ.JsonReaderException e)
                {
                    throw new JsonSerializationException(e.Message);
                }
                if (!read)
                {
                    Token = JsonToken.EndOfStream;
                    _value.Raw = null;
                    return false;
                }
            } while (_reader.TokenType == NJ.JsonToken.Comment);

            var raw = _reader.Value;
            _value.Raw = raw is BigInteger ? (double)(BigInteger)raw : raw;
            switch (_reader.TokenType)
            {
                case NJ.JsonToken.StartObject: Token = JsonToken.BeginObject; break;
                case NJ.JsonToken.EndObject: Token = JsonToken.EndOfObject; break;
                case NJ.JsonToken.StartArray: Token = JsonToken.BeginArray; break;
                case NJ.JsonToken.EndArray: Token = JsonToken.EndOfArray; break;
                case NJ.JsonToken.PropertyName: Token = JsonToken.Member; break;
                case NJ.JsonToken.Integer:
                case NJ.JsonToken.Float: Token = JsonToken.Number; break;
                case NJ.JsonToken.String: Token = JsonToken.StringLiteral; break;
                case NJ.JsonToken.Boolean: Token = JsonToken.Boolean; break;
                case NJ.JsonToken.Null: Token = JsonToken.Null; break;
                case NJ.JsonToken.Undefined: Token = JsonToken.Undefined; break;
                default:
                    throw new JsonSerializationException(string.Format("Unexpected '{0}' in JSON input.", _reader.TokenType));
            }
            return true;
        }
    }
}
