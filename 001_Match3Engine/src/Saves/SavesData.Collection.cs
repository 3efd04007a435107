/*
 * SavesData's blocks of the garden's catalogues: the magic box's lots (CB, by save id), the
 * plantation's plants (MG) and the characters' skins (CH).
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

public partial class SavesData
{
    [ExtendedDataMember("cb")]
    public CollectionBlock CB { get; set; } = new CollectionBlock();

    [ExtendedDataMember("mg")]
    public List<MyGardenSaveItem> MG { get; set; } = new List<MyGardenSaveItem>();

    [ExtendedDataMember("ch")]
    public List<CharacterSaveItem> CH { get; set; } = new List<CharacterSaveItem>();
}
