/*
 * SavesData's journal block: the story photos, friends and historical photos unlocked.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

public partial class SavesData
{
    [ExtendedDataMember("jb")]
    public JournalBlock JB { get; set; } = new JournalBlock
    {
        stories = new List<string>(),
        friends = new List<string>(),
        historical = new List<HistoricalPhotoSaveItem>()
    };
}
