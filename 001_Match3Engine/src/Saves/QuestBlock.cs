/*
 * The quests' states of one scene's quest book, kept compactly: one QuestSubBlock per state that
 * lists the save ids of the quests in that state (quests still locked are not kept). UpdateData
 * takes the states from the quests; ApplyData gives them back to quests read anew from their book.
 * The story's chapter and its day are kept with them.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Quests;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<QuestBlock>))]
public class QuestBlock
{
    [ExtendedDataMember("s")]
    public List<QuestSubBlock> SubBlocks { get; set; }

    [ExtendedDataMember("c", DataMemberSerializationOptions.Compact)]
    public string CurrentChapterId { get; set; }

    [ExtendedDataMember("d")]
    public int CurrentDayId { get; set; }

    public QuestBlock()
    {
        SubBlocks = new List<QuestSubBlock>();
    }

    public Quest.State? GetState(int questSaveId)
    {
        foreach (var block in SubBlocks)
        {
            if (block != null && block.Quests != null && block.Quests.Contains(questSaveId))
                return block.State;
        }
        return null;
    }

    public void UpdateData(QuestsData data)
    {
        SubBlocks.Clear();
        if (data == null || data.QuestMapper == null)
            return;
        foreach (var group in data.QuestMapper.Values.Where(x => x.Status != Quest.State.Locked).GroupBy(x => x.Status))
        {
            SubBlocks.Add(new QuestSubBlock
            {
                State = group.Key,
                Quests = group.Select(x => x.SaveId).OrderBy(x => x).ToList()
            });
        }
        CurrentChapterId = data.CurrentChaperId;
        CurrentDayId = data.Chapters.TryGetValue(CurrentChapterId ?? "", out Chapter chapter) ? chapter.CurrentDayId : 0;
    }

    public void ApplyData(QuestsData data)
    {
        if (data == null || data.QuestMapper == null)
            return;
        foreach (var block in SubBlocks)
        {
            if (block == null || block.Quests == null)
                continue;
            foreach (var saveId in block.Quests)
            {
                Quest quest;
                if (data.QuestMapper.TryGetValue(saveId, out quest))
                    quest.Status = block.State;
            }
        }
        if (!string.IsNullOrEmpty(CurrentChapterId))
            data.CurrentChaperId = CurrentChapterId;
        if (CurrentDayId > 0 && data.Chapters.TryGetValue(data.CurrentChaperId, out Chapter chapter))
            chapter.CurrentDayId = CurrentDayId;
    }
}
