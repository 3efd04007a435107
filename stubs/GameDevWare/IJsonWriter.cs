// Stand-in for GameDevWare.Serialization's IJsonWriter: a writer of JSON (or MessagePack) output, token
// by token. An object or array begins with its number of members (MessagePack writes it). WriteValue
// writes any value with its type's serializer: the declared type's own [TypeSerializer] unless the
// value's class has one of its own.
using System;

namespace GameDevWare.Serialization
{
    public interface IJsonWriter
    {
        SerializationContext Context { get; }

        void Flush();

        void WriteObjectBegin(int numberOfMembers);

        void WriteObjectEnd();

        void WriteArrayBegin(int numberOfMembers);

        void WriteArrayEnd();

        void WriteMember(string memberName);

        void WriteString(string value);

        void WriteBoolean(bool value);

        void WriteNumber(int number);

        void WriteNumber(long number);

        void WriteNumber(float number);

        void WriteNumber(double number);

        void WriteNull();
    }

    public static class JsonWriterExtensions
    {
        public static void WriteValue(this IJsonWriter writer, object value, Type valueType)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            var context = writer.Context;
            var runtimeType = value.GetType();
            if (valueType == null)
                valueType = runtimeType;
            bool useDeclared = runtimeType == valueType ||
                               (!SerializationContext.HasOwnSerializer(runtimeType) && SerializationContext.HasOwnSerializer(valueType));
            var serializer = context.GetSerializerForType(useDeclared ? valueType : runtimeType);
            var objectSerializer = serializer as Serializers.ObjectSerializer;
            if (objectSerializer != null && !useDeclared && (context.Options & SerializationOptions.SuppressTypeInformation) == 0)
                objectSerializer.Serialize(writer, value, true);
            else
                serializer.Serialize(writer, value);
        }
    }
}
