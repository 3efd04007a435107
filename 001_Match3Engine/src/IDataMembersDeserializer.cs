/*
 * Reads members from a JSON reader and returns them as an object.
 */
using GameDevWare.Serialization;

public interface IDataMembersDeserializer
{
    object DeserializeMembers(IJsonReader reader);
}
