// Stand-in for GameDevWare.Serialization's serializers of arrays, lists and other collections (JSON
// arrays), of dictionaries (JSON objects, keyed by the key's text) and of untyped values (read as
// Dictionary<string, object>, List<object>, long, double, string, bool or null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace GameDevWare.Serialization.Serializers
{
    internal sealed class ArraySerializer : TypeSerializer
    {
        private readonly Type _type;
        private readonly Type _elementType;

        public ArraySerializer(Type type)
        {
            _type = type;
            _elementType = type.IsArray ? type.GetElementType() : FindGeneric(type, typeof(IEnumerable<>)).GetGenericArguments()[0];
        }

        public static bool Supports(Type type)
        {
            return type.IsArray || FindGeneric(type, typeof(IEnumerable<>)) != null;
        }

        internal static Type FindGeneric(Type type, Type definition)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == definition)
                return type;
            foreach (var face in type.GetInterfaces())
            {
                if (face.IsGenericType && face.GetGenericTypeDefinition() == definition)
                    return face;
            }
            return null;
        }

        public override Type SerializedType
        {
            get { return _type; }
        }

        public override object Deserialize(IJsonReader reader)
        {
            if (reader.Token == JsonToken.Null || reader.Token == JsonToken.Undefined)
                return null;
            if (reader.Token != JsonToken.BeginArray)
                throw JsonSerializationException.UnexpectedToken(reader, JsonToken.BeginArray);
            var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(_elementType));
            while (reader.NextIn(JsonToken.EndOfArray))
                items.Add(reader.ReadValue(_elementType, false));
            if (_type.IsArray)
            {
                var array = Array.CreateInstance(_elementType, items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            if (_type.IsInstanceOfType(items))
                return items;
            var collection = Activator.CreateInstance(_type);
            var add = _type.GetMethod("Add", new[] { _elementType });
            foreach (var item in items)
                add.Invoke(collection, new[] { item });
            return collection;
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            var items = new List<object>();
            foreach (var item in (IEnumerable)value)
                items.Add(item);
            writer.WriteArrayBegin(items.Count);
            foreach (var item in items)
                writer.WriteValue(item, _elementType);
            writer.WriteArrayEnd();
        }
    }

    internal sealed class DictionarySerializer : TypeSerializer
    {
        private readonly Type _type;
        private readonly Type _keyType;
        private readonly Type _valueType;

        public DictionarySerializer(Type type)
        {
            _type = type;
            var arguments = ArraySerializer.FindGeneric(type, typeof(IDictionary<,>)).GetGenericArguments();
            _keyType = arguments[0];
            _valueType = arguments[1];
        }

        public static bool Supports(Type type)
        {
            return ArraySerializer.FindGeneric(type, typeof(IDictionary<,>)) != null;
        }

        public override Type SerializedType
        {
            get { return _type; }
        }

        public override object Deserialize(IJsonReader reader)
        {
            if (reader.Token == JsonToken.Null || reader.Token == JsonToken.Undefined)
                return null;
            reader.ReadObjectBegin(false);
            var dictionary = (IDictionary)(_type.IsInterface
                ? Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(_keyType, _valueType))
                : Activator.CreateInstance(_type, true));
            while (reader.NextIn(JsonToken.EndOfObject))
            {
                if (reader.Token != JsonToken.Member)
                    throw JsonSerializationException.UnexpectedToken(reader, JsonToken.Member);
                var key = reader.Value.AsString;
                reader.NextToken();
                dictionary[ToKey(key)] = reader.ReadValue(_valueType, false);
            }
            return dictionary;
        }

        private object ToKey(string key)
        {
            if (_keyType == typeof(string) || _keyType == typeof(object))
                return key;
            if (_keyType.IsEnum)
                return Enum.Parse(_keyType, key, true);
            return Convert.ChangeType(key, _keyType, CultureInfo.InvariantCulture);
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            var dictionary = (IDictionary)value;
            writer.WriteObjectBegin(dictionary.Count);
            foreach (DictionaryEntry entry in dictionary)
            {
                writer.WriteMember(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                writer.WriteValue(entry.Value, _valueType);
            }
            writer.WriteObjectEnd();
        }
    }

    internal sealed class UntypedSerializer : TypeSerializer
    {
        public override Type SerializedType
        {
            get { return typeof(object); }
        }

        public override object Deserialize(IJsonReader reader)
        {
            switch (reader.Token)
            {
                case JsonToken.BeginObject:
                    var dictionary = new Dictionary<string, object>();
                    while (reader.NextIn(JsonToken.EndOfObject))
                    {
                        if (reader.Token != JsonToken.Member)
                            throw JsonSerializationException.UnexpectedToken(reader, JsonToken.Member);
                        var key = reader.Value.AsString;
                        reader.NextToken();
                        dictionary[key] = Deserialize(reader);
                    }
                    return dictionary;
                case JsonToken.BeginArray:
                    var list = new List<object>();
                    while (reader.NextIn(JsonToken.EndOfArray))
                        list.Add(Deserialize(reader));
                    return list;
                case JsonToken.Number:
                case JsonToken.StringLiteral:
                case JsonToken.Boolean:
                    return reader.Value.Raw;
                case JsonToken.Null:
                case JsonToken.Undefined:
                    return null;
                default:
                    throw JsonSerializationException.UnexpectedToken(reader, JsonToken.BeginObject, JsonToken.BeginArray, JsonToken.Number,
                        JsonToken.StringLiteral, JsonToken.Boolean, JsonToken.Null);
            }
        }

        public override void Serialize(IJsonWriter writer, object value)
        {
            if (value.GetType() == typeof(object))
            {
                writer.WriteObjectBegin(0);
                writer.WriteObjectEnd();
            }
            else
            {
                writer.WriteValue(value, value.GetType());
            }
        }
    }
}
