/*
 * The Golden One Reel Show event's save (class id 6): the One Reel Show's counters, plus the golden
 * reward sets already received.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[ClassIdentificator(6)]
[TypeSerializer(typeof(SubClassSerializer<GoldenORSSaveItem>))]
public class GoldenORSSaveItem : BaseUniversalSaveItem
{
    [ExtendedDataMember("ck", DataMemberSerializationOptions.Compact)]
    public int chestKeyCount { get; set; }

    [ExtendedDataMember("cw", DataMemberSerializationOptions.Compact)]
    public int chestWinCount { get; set; }

    [ExtendedDataMember("jc", DataMemberSerializationOptions.Compact)]
    public int jackpotCoinsCount { get; set; }

    [ExtendedDataMember("rs", DataMemberSerializationOptions.Compact)]
    public List<int> receivedSets { get; set; }

    public GoldenORSSaveItem()
    {
        receivedSets = new List<int>();
    }
}
