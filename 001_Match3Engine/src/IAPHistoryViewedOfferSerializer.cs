/*
 * Reads a null or undefined JSON token as a null viewed offer instead of passing it to the base
 * serializer.
 */
using GameDevWare.Serialization;

public class IAPHistoryViewedOfferSerializer : ExtendedSaveItemSerializer<IAPHistoryViewedOffer>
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
