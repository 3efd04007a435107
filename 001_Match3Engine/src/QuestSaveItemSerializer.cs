/*
 * Serializer for QuestSaveItem that registers three members by key. Status is a Quest.State enum
 * carried as an int, and end time and total duration are ints.
 */
using Assets.Scripts.Quests;

public class QuestSaveItemSerializer : ExtendedSaveItemSerializer<QuestSaveItem> {

    public QuestSaveItemSerializer()
    {
        this.AddDataMember("status", new EnumExtDataMemberSerializer<QuestSaveItem>(x => (int)x.Status, (x, y) => x.Status = (Quest.State)y, typeof(Quest.State)));
        this.AddDataMember("endtime", new IntExtDataMemberSerializer<QuestSaveItem>(x => x.EndTime, (x, y) => x.EndTime = (int)y));
        this.AddDataMember("durationtotal", new IntExtDataMemberSerializer<QuestSaveItem>(x => x.DurationTotal, (x, y) => x.DurationTotal = (int)y));
    }
}
