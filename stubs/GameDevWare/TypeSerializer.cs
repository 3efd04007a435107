// Stand-in for GameDevWare.Serialization's TypeSerializer and [TypeSerializer]: the base of a serializer
// for one type (it reads the value that the reader stands on and leaves the reader on that value's last
// token), and the attribute that names a type's own serializer.
using System;

namespace GameDevWare.Serialization
{
    public abstract class TypeSerializer
    {
        public abstract Type SerializedType { get; }

        public abstract object Deserialize(IJsonReader reader);

        public abstract void Serialize(IJsonWriter writer, object value);
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum,
        AllowMultiple = false, Inherited = false)]
    public sealed class TypeSerializerAttribute : Attribute
    {
        public TypeSerializerAttribute(Type serializerType)
        {
            SerializerType = serializerType;
        }

        public Type SerializerType { get; private set; }
    }
}
