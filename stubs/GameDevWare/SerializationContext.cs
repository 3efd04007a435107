// Stand-in for GameDevWare.Serialization's SerializationContext and SerializationOptions: the settings of
// one serialization (pretty printing, whether an object's class is written when it differs from the
// declared type, the text encoding, how assets named in the input are found, how enums are written) and
// the serializer for each type: the type's [TypeSerializer], else one that fits the type (enums,
// primitives, nullables, arrays and lists, dictionaries, untyped values, and any other class by its
// public fields and properties, or by [DataMember]s under [DataContract]).
using System;
using System.Collections.Generic;
using System.Text;
using GameDevWare.Serialization.Serializers;

namespace GameDevWare.Serialization
{
    [Flags]
    public enum SerializationOptions
    {
        None = 0,
        PrettyPrint = 1,
        SuppressTypeInformation = 2
    }

    public class SerializationContext
    {
        private readonly Dictionary<Type, TypeSerializer> _serializers = new Dictionary<Type, TypeSerializer>();

        public SerializationContext()
        {
            Encoding = Json.DefaultEncoding;
        }

        public SerializationOptions Options { get; set; }

        public Encoding Encoding { get; set; }

        // Finds an asset by the name that stands for it in the input.
        public Func<string, object> AssetGetter { get; set; }

        public Func<Type, TypeSerializer> EnumSerializerFactory { get; set; }

        public TypeSerializer GetSerializerForType(Type valueType)
        {
            if (valueType == null)
                throw new ArgumentNullException("valueType");
            TypeSerializer serializer;
            if (!_serializers.TryGetValue(valueType, out serializer))
            {
                serializer = CreateSerializer(valueType);
                _serializers[valueType] = serializer;
            }
            return serializer;
        }

        internal static bool HasOwnSerializer(Type type)
        {
            return Attribute.IsDefined(type, typeof(TypeSerializerAttribute), false);
        }

        private TypeSerializer CreateSerializer(Type type)
        {
            var attribute = (TypeSerializerAttribute)Attribute.GetCustomAttribute(type, typeof(TypeSerializerAttribute), false);
            if (attribute != null)
            {
                var typedConstructor = attribute.SerializerType.GetConstructor(new[] { typeof(Type) });
                return typedConstructor != null
                    ? (TypeSerializer)typedConstructor.Invoke(new object[] { type })
                    : (TypeSerializer)Activator.CreateInstance(attribute.SerializerType);
            }
            if (type.IsEnum)
                return (EnumSerializerFactory != null ? EnumSerializerFactory(type) : null) ?? new EnumStringSerializer(type);
            if (Nullable.GetUnderlyingType(type) != null)
                return new NullableSerializer(type);
            if (type == typeof(object))
                return new UntypedSerializer();
            if (PrimitiveSerializer.Supports(type))
                return new PrimitiveSerializer(type);
            if (DictionarySerializer.Supports(type))
                return new DictionarySerializer(type);
            if (ArraySerializer.Supports(type))
                return new ArraySerializer(type);
            return new ObjectSerializer(type);
        }
    }
}
