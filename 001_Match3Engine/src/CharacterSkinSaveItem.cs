/*
 * Save record for a character skin, written under short JSON keys by the generic save-item
 * serializer.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<CharacterSkinSaveItem>))]
public class CharacterSkinSaveItem
{
	[ExtendedDataMember("i")]
	public string Id { get; set; }

	[ExtendedDataMember("a")]
	public bool IsAvailable { get; set; }

	[ExtendedDataMember("u")]
	public bool Locked { get; set; }
}
