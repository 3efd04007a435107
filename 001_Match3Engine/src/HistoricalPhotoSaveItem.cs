/*
 * Save entry for a historical photo: a string id plus a long bit set of unlocked fragments.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<HistoricalPhotoSaveItem>))]
public class HistoricalPhotoSaveItem {

    [ExtendedDataMember("i", DataMemberSerializationOptions.SerializeToSaveFile)]
    public string Id { get; set; }

    /// <summary>
    /// Bit n-1 is set when fragment n is unlocked.
    /// </summary>
    [ExtendedDataMember("f", DataMemberSerializationOptions.SerializeToSaveFile)]
    public long Frags { get; set; }
}
