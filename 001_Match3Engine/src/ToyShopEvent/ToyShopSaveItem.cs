/*
 * Saved state of the toy shop event: two start flags and the indices of received toys. It is
 * serialized under short keys, and default values are left out of the output.
 */
using GameDevWare.Serialization;
using System.Collections.Generic;

namespace ToyShopEvent
{
    [ClassIdentificator(11)]
    [TypeSerializer(typeof(SubClassSerializer<ToyShopSaveItem>))]
    public class ToyShopSaveItem : BaseUniversalSaveItem
    {
        [ExtendedDataMember("isStarted", DataMemberSerializationOptions.NotSerializeIfDefault)]
        public bool isStarted;

        [ExtendedDataMember("startedToPlay", DataMemberSerializationOptions.NotSerializeIfDefault)]
        public bool isStartedToPlay;

        /// <summary>
        /// After each grant, ToyShopCheats replaces this list with a fresh copy of the event part's
        /// ReceivedToys.
        /// </summary>
        [ExtendedDataMember("rt", DataMemberSerializationOptions.NotSerializeIfDefault)]
        public List<int> receivedToys = new List<int>();
    }
}
