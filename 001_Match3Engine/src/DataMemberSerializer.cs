/*
 * Reads and writes one member of an object of type T through getter and setter delegates.
 * Serialize checks IgnoreSerialization before it writes the member name, so a skipped member
 * leaves nothing in the output. Subclasses change WriteValue, IgnoreSerialization or the stored
 * types to alter this.
 */
using System;
using GameDevWare.Serialization;

public class DataMemberSerializer<T> : IDataMemberSerializer<T>
{
    public DataMemberSerializer(Func<T, object> getter, Action<T, object> setter, Type type)
    {
        _getter = getter;
        _setter = setter;
        _serializeType = type;
        _deserializeType = type;
    }

    public void Deserialize(T obj, IJsonReader reader)
    {
        if (reader == null)
            throw new ArgumentNullException("reader");

        var deserializeType = _deserializeType;
        // A declared type of object defers to the type of the value the reader currently holds.
        if (deserializeType == typeof(object))
            deserializeType = reader.Value.Type;
        object memberValue = null;
        // A JSON null never reaches a type serializer; the setter receives null directly.
        if (reader.Token != JsonToken.Null)
        {
            var serializer = reader.Context.GetSerializerForType(deserializeType);
            memberValue = serializer.Deserialize(reader);
        }
        _setter(obj, memberValue);
    }

    public void Serialize(T obj, string memberName, IJsonWriter writer)
    {
        if (writer == null)
            throw new ArgumentNullException("writer");

        if (IgnoreSerialization(obj))
            return;

        writer.WriteMember(memberName);
        WriteValue(obj, writer);
    }

    protected virtual void WriteValue(T obj, IJsonWriter writer)
    {
        var value = _getter(obj);
        // The deserialize type is used as the write hint, so subclasses that replace it also
        // change how values are written.
        writer.WriteValue(value, _deserializeType);
    }
    
    public virtual bool IgnoreSerialization(T obj)
    {
        return false;
    }

    protected Func<T, object> _getter;
    protected Action<T, object> _setter;
    protected Type _serializeType;
    protected Type _deserializeType;
}
