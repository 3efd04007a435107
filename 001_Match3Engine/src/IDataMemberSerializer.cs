/*
 * Reads, writes or skips one member of an object through a JSON reader and writer.
 */
using GameDevWare.Serialization;

public interface IDataMemberSerializer<T>
{
    void Deserialize(T obj, IJsonReader reader);
    void Serialize(T obj, string memberName, IJsonWriter writer);
    bool IgnoreSerialization(T obj);
}
