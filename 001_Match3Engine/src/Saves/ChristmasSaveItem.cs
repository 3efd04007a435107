/*
 * The Christmas 2019 event's save (class id 7): its first-time flags, the goal collected so far and
 * the rewards already received.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

namespace Christmas2019
{
    [ClassIdentificator(7)]
    [TypeSerializer(typeof(SubClassSerializer<ChristmasSaveItem>))]
    public class ChristmasSaveItem : BaseUniversalSaveItem
    {
        [ExtendedDataMember("fue", DataMemberSerializationOptions.Compact)]
        public int FUE { get; set; }

        [ExtendedDataMember("gc", DataMemberSerializationOptions.Compact)]
        public int goalCount { get; set; }

        [ExtendedDataMember("rr", DataMemberSerializationOptions.Compact)]
        public List<int> receivedRewards { get; set; }

        public ChristmasSaveItem()
        {
            receivedRewards = new List<int>();
        }

        public void AddFUEFlags(int flags)
        {
            FUE |= flags;
        }
    }
}
