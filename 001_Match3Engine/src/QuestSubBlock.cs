/*
 * Links one Quest.State, whose member declares int as its saved type, with a list of int quest
 * entries under keys "s" and "q".
 */
using System.Collections.Generic;
using Assets.Scripts.Quests;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<QuestSubBlock>))]
public class QuestSubBlock
{
    [ExtendedDataMember("s", typeof(int), DataMemberSerializationOptions.EncodeDefaultValue)]
    public Quest.State State;
    
    [ExtendedDataMember("q", DataMemberSerializationOptions.EncodeDefaultValue)]
    public List<int> Quests;
}
