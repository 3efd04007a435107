/*
 * Save entry for one garden item, identified by a string id. It holds lock and availability flags
 * and integer counters for pours, seed level, last pour time and rewards. Each value is stored
 * under a short key through ExtendedSaveItemSerializer.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<MyGardenSaveItem>))]
public class MyGardenSaveItem {

    [ExtendedDataMember("i", DataMemberSerializationOptions.SerializeToSaveFile)]
    public string Id { get; set; }

    /// <summary>
    /// Locked is saved under key "u". Renaming any key string here stops older saves from reading
    /// that value back.
    /// </summary>
    [ExtendedDataMember("u", DataMemberSerializationOptions.SerializeToSaveFile)]
    public bool Locked { get; set; }

    [ExtendedDataMember("a", DataMemberSerializationOptions.SerializeToSaveFile)]
    public bool IsAvailable { get; set; }

    [ExtendedDataMember("cpc", DataMemberSerializationOptions.SerializeToSaveFile)]
    public int CurrentPourCount { get; set; }

    [ExtendedDataMember("csl", DataMemberSerializationOptions.SerializeToSaveFile)]
    public int CurrentSeedLevel { get; set; }

    /// <summary>
    /// Stored as an int, so any time value kept here must fit in 32 bits.
    /// </summary>
    [ExtendedDataMember("lpt", DataMemberSerializationOptions.SerializeToSaveFile)]
    public int LastPourTime { get; set; }

    [ExtendedDataMember("crc", DataMemberSerializationOptions.SerializeToSaveFile)]
    public int CurrentRewardCount { get; set; }
}
