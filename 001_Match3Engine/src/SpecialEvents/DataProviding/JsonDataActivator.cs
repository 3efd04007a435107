/*
 * Deserializes JSON strings into typed data with a serialization context supplied by the caller.
 */
using System;
using UnityEngine;
using GameDevWare.Serialization;

namespace SpecialEvents.DataProviding
{
    public class JsonDataActivator : ICustomDataActivator
    {
        private readonly SerializationContext _serializationContext;

        public JsonDataActivator(SerializationContext serializationContext)
        {
            _serializationContext = serializationContext;
        }

        public T Deserialize<T>(string data)
        {
            var specialTypes = default(T);
            
            try
            {
                // On any exception, both the message and the full exception are logged and
                // default(T) is returned, so callers must handle null or zero values.
                specialTypes = Json.Deserialize<T>(data, _serializationContext);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat("Data deserialization exception {0}", e.Message);
                Debug.LogErrorFormat("{0}", e.ToString());
            }

            return specialTypes;
        }
    }

}
