/*
 * The One Reel Show event's save (class id 5 among the universal save items): chest keys collected
 * toward the next chest, chests won so far, and the jackpot coins added up.
 */
using GameDevWare.Serialization;

[ClassIdentificator(5)]
[TypeSerializer(typeof(SubClassSerializer<OneReelShowSaveItem>))]
public class OneReelShowSaveItem : BaseUniversalSaveItem
{
    [ExtendedDataMember("ck", DataMemberSerializationOptions.Compact)]
    public int chestKeyCount { get; set; }

    [ExtendedDataMember("cw", DataMemberSerializationOptions.Compact)]
    public int chestWinCount { get; set; }

    [ExtendedDataMember("jc", DataMemberSerializationOptions.Compact)]
    public int jackpotCoinsCount { get; set; }
}
