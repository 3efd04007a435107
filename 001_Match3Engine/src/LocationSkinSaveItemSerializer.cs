/*
 * Reads a null or undefined token as a null skin, which LocationSaveItemSerializer later removes.
 */
using GameDevWare.Serialization;

public class LocationSkinSaveItemSerializer : ExtendedSaveItemSerializer<LocationSkinSaveItem>
{
	public override object Deserialize(IJsonReader reader)
	{
		if (reader.Token == JsonToken.Null || reader.Token == JsonToken.Undefined)
		{
			return null;
		}
		return base.Deserialize(reader);
	}
}
