/*
 * Base for ScriptableObject assets that supply a SerializationContext through GetContext.
 */
using GameDevWare.Serialization;
using UnityEngine;

namespace SpecialEvents.DataProviding
{
    public abstract class SerializationContextProvider : ScriptableObject, ISerializationContextProvider
    {
        public abstract SerializationContext GetContext();
    }
}
