/*
 * Stores a quest's SaveId and Status through ClassToIntSerializer, each mapped by its own
 * SerializeMask.
 */
using Assets.Scripts.Quests;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ClassToIntSerializer<QuestSaveItem2>))]
public class QuestSaveItem2
{
    [SerializeMask(4095, 4)]
    public int SaveId { get; set; }

    [SerializeMask(0b00001111, 0)]
    public Quest.State Status { get; set; }
}
