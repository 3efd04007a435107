/*
 * Saved battle pass state: whether the elite pass was bought and whether all rewards were
 * collected, each stored under a required key.
 */
using GameDevWare.Serialization;

[ClassIdentificator(15)]
[TypeSerializer(typeof(SubClassSerializer<BattlePassSaveItem>))]
public class BattlePassSaveItem : BaseUniversalSaveItem
{
    [ExtendedDataMember("isElite", null, DataMemberSerializationOptions.Required, null)]
    public bool IsElitePassPurchased { get; set; }

    [ExtendedDataMember("isCollected", null, DataMemberSerializationOptions.Required, null)]
    public bool IsAllRewardsCollected { get; set; }
}
