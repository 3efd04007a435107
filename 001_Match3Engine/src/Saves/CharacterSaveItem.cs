/*
 * A character's save: its id, the skin it wears and its skins' states.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[TypeSerializer(typeof(CharacterSaveItemSerializer))]
public class CharacterSaveItem
{
    [ExtendedDataMember("i")]
    public string Id { get; set; }

    [ExtendedDataMember("cs", DataMemberSerializationOptions.Compact)]
    public string CurrentSkin { get; set; }

    [ExtendedDataMember("s", DataMemberSerializationOptions.OmitIfNull)]
    public List<CharacterSkinSaveItem> Skins { get; set; }
}
