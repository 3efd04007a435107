/*
 * Wraps the generic save-item serializer so that AdsHistory gets a hook call around each read and
 * each write.
 */
using GameDevWare.Serialization;

public class AdsHistorySerializer : ExtendedSaveItemSerializer<AdsHistory>
{
	public override object Deserialize(IJsonReader reader)
	{
		AdsHistory adsHistory = base.Deserialize(reader) as AdsHistory;
		if (adsHistory != null)
		{
			adsHistory.OnDeserialize();
		}
		return adsHistory;
	}

	public override void Serialize(IJsonWriter writer, object value)
	{
		AdsHistory adsHistory = value as AdsHistory;
		if (adsHistory != null)
		{
			// The hook runs before the base writer, so any state it prepares reaches the output.
			adsHistory.OnSerialize();
		}
		base.Serialize(writer, value);
	}
}
