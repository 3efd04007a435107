/*
 * Saved battle pass state: whether the elite pass was purchased and whether all rewards were
 * collected, serialized under the keys "isElite" and "isCollected".
 */
using GameDevWare.Serialization;

namespace SpecialEvents.BattlePass
{
    [ClassIdentificator(16)]
    [TypeSerializer(typeof(SubClassSerializer<BattlePassSaveItem>))]
    public class BattlePassSaveItem : BaseUniversalSaveItem
    {
        [ExtendedDataMember("isElite", options: DataMemberSerializationOptions.OmitIfNull)]
        public bool IsElitePassPurchased { get; set; }

        [ExtendedDataMember("isCollected", options: DataMemberSerializationOptions.OmitIfNull)]
        public bool IsAllRewardsCollected { get; set; }
    }
}
