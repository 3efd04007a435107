/*
 * Persisted Halloween event state: the chosen goal, the point balance, the uppercased country code
 * and the unlocked shop entries, each serialized under a short key as subclass id 8.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[ClassIdentificator(8)]
[TypeSerializer(typeof(SubClassSerializer<HalloweenEventSaveItem>))]
public class HalloweenEventSaveItem : BaseUniversalSaveItem
{
	[ExtendedDataMember("gId")]
	public int goalId { get; set; }

	[ExtendedDataMember("gCount")]
	public int goalCount { get; set; }

	[ExtendedDataMember("cCode")]
	public string countryCode { get; set; }

	[ExtendedDataMember("pItems")]
	public List<CollectionItemSave> ShopItems { get; set; }
}
