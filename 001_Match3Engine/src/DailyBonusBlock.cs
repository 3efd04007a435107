/*
 * Save-file block for daily bonus state: four integers, each written under the short key in its
 * ExtendedDataMember attribute and handled by the generic ExtendedSaveItemSerializer.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<DailyBonusBlock>))]
public class DailyBonusBlock {

    [ExtendedDataMember("dc", DataMemberSerializationOptions.SerializeToSaveFile)]
    public int DaysCounter { get; set; }

    [ExtendedDataMember("lrd", DataMemberSerializationOptions.SerializeToSaveFile)]
    public int LastRewardDay { get; set; }

    [ExtendedDataMember("ldu", DataMemberSerializationOptions.SerializeToSaveFile)]
    public int LastDateUpdated { get; set; }

    [ExtendedDataMember("erid", DataMemberSerializationOptions.SerializeToSaveFile)]
    public int ExtraRewardId { get; set; }
}
