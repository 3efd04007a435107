/*
 * Serializer for QuestPackSaveItem that registers two keyed members: the Current flag as a bool
 * and CurrentDay as an int.
 */
using Assets.Scripts.Quests;

public class QuestSavePackItemSerializer : ExtendedSaveItemSerializer<QuestPackSaveItem> {

    public QuestSavePackItemSerializer()
    {
        this.AddDataMember("current", new BoolExtDataMemberSerializer<QuestPackSaveItem>(x => x.Current, (x, y) => x.Current = (bool)y));
        this.AddDataMember("currentday", new IntExtDataMemberSerializer<QuestPackSaveItem>(x => x.CurrentDay, (x, y) => x.CurrentDay = (int)y));
    }
}
