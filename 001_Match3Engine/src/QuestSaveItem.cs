/*
 * Saved state for one quest, written through QuestSaveItemSerializer: its id, its Quest.State
 * status and, for timed work, a building name plus end time and total duration as ints.
 */
using Assets.Scripts.Quests;
using GameDevWare.Serialization;

[TypeSerializer(typeof(QuestSaveItemSerializer))]
public class QuestSaveItem
{
    [ExtendedDataMember("id", DataMemberSerializationOptions.EncodeDefaultValue)]
    public string Id { get; set; }

    [IntExtDataMember("status")]
    public Quest.State Status { get; set; }

    [ExtendedDataMember("timedbuilding", DataMemberSerializationOptions.EncodeDefaultValue)]
    public string TimedBuilding { get; set; }

    [IntExtDataMember("endtime")]
    public int EndTime { get; set; }

    [IntExtDataMember("durationtotal")]
    public int DurationTotal { get; set; }
}
