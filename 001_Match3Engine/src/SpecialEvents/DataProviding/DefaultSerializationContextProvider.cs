/*
 * Asset that hands out one default SerializationContext, created on the first GetContext call and
 * reused after that.
 */
using GameDevWare.Serialization;
using UnityEngine;

namespace SpecialEvents.DataProviding
{
    [CreateAssetMenu(fileName = "DefaultSerializationContextProvider",
        menuName = "SpecialEvent/DataProviding/DefaultSerializationContextProvider")]
    public class DefaultSerializationContextProvider : SerializationContextProvider
    {
        /// <summary>
        /// Not saved with the asset, because it is private without SerializeField.
        /// </summary>
        private SerializationContext _serializationContext;

        public override SerializationContext GetContext()
        {
            return _serializationContext ?? (_serializationContext = new SerializationContext());
        }
    }

}
