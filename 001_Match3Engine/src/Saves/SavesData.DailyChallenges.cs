/*
 * SavesData's daily challenges' history (StorageController.DCHistory).
 */
using GameDevWare.Serialization;

public partial class SavesData
{
    [ExtendedDataMember("dch")]
    public DailyChallengeHistory DCH { get; set; } = new DailyChallengeHistory();
}
