/*
 * SavesData's quest blocks: the garden's quests (QB) and the island's (IQB).
 */
using GameDevWare.Serialization;

public partial class SavesData
{
    [ExtendedDataMember("qb")]
    public QuestBlock QB { get; set; } = new QuestBlock();

    [ExtendedDataMember("iqb")]
    public QuestBlock IQB { get; set; } = new QuestBlock();
}
