/*
 * Lets an object run its own code when it is deserialized.
 */
using GameDevWare.Serialization;

public interface IDeserializeHandler
{
    void OnDeserialize();
}
