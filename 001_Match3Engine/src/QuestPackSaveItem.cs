/*
 * Saved record for one quest pack, written through QuestSavePackItemSerializer: a name, a current
 * flag, a day counter and two lists of QuestSaveItem, one for regular quests and one for
 * event-pack quests.
 */
using System.Collections.Generic;
using Assets.Scripts.Quests;
using GameDevWare.Serialization;

[TypeSerializer(typeof(QuestSavePackItemSerializer))]
public class QuestPackSaveItem
{
    [ExtendedDataMember("name", DataMemberSerializationOptions.EncodeDefaultValue)]
    public string Name { get; set; }
    
    [BoolExtDataMember("current")]
    public bool Current { get; set; }
    
    [IntExtDataMember("currentday")]
    public int CurrentDay { get; set; }

    /// <summary>
    /// Neither list has an initializer, so a freshly built item holds null here rather than an
    /// empty list until one is assigned.
    /// </summary>
    [ExtendedDataMember("Quests", DataMemberSerializationOptions.EncodeDefaultValue)]
    public List<QuestSaveItem> Quests { get; set; }

    [ExtendedDataMember("EventPackQuests", DataMemberSerializationOptions.EncodeDefaultValue)]
    public List<QuestSaveItem> EventPackQuests { get; set; }
}
