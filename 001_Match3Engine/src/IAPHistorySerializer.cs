/*
 * Wraps the generic save-item serializer so that IAPHistory gets a hook call around each read and
 * each write.
 */
using GameDevWare.Serialization;

public class IAPHistorySerializer : ExtendedSaveItemSerializer<IAPHistory>
{
	public override object Deserialize(IJsonReader reader)
	{
		IAPHistory iAPHistory = base.Deserialize(reader) as IAPHistory;
		if (iAPHistory != null)
		{
			iAPHistory.OnDeserialize();
		}
		return iAPHistory;
	}

	public override void Serialize(IJsonWriter writer, object value)
	{
		IAPHistory iAPHistory = value as IAPHistory;
		if (iAPHistory != null)
		{
			// The hook runs before the base writer, so any state it prepares reaches the output.
			iAPHistory.OnSerialize();
		}
		base.Serialize(writer, value);
	}
}
