/*
 * Gives the serialization context (settings and serializers) that some data is read with.
 */
using GameDevWare.Serialization;

namespace SpecialEvents.DataProviding
{
    public interface ISerializationContextProvider
    {
        SerializationContext GetContext();
    }
}
