/*
 * Extends the generic serializer for LocationSaveItem with a "state" member that stores the
 * building state enum as an int. After reading, it drops null skin entries.
 */
using GameDevWare.Serialization;

public class LocationSaveItemSerializer : ExtendedSaveItemSerializer<LocationSaveItem>
{
	public LocationSaveItemSerializer()
	{
		AddDataMember("state", new EnumExtDataMemberSerializer<LocationSaveItem>((LocationSaveItem x) => (int)x.State, delegate(LocationSaveItem x, object y)
		{
			x.State = (Building.State)y;
		}, typeof(Building.State)));
	}

	public override object Deserialize(IJsonReader reader)
	{
		LocationSaveItem locationSaveItem = base.Deserialize(reader) as LocationSaveItem;
		if (locationSaveItem != null && locationSaveItem.Skins != null)
		{
			// Null skins come from LocationSkinSaveItemSerializer reading null or undefined
			// tokens.
			locationSaveItem.Skins.RemoveAll((LocationSkinSaveItem x) => x == null);
		}
		return locationSaveItem;
	}
}
