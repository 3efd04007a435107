/*
 * The saves' serializer of the daily challenges' history (DailyChallengeHistory): the history lays its
 * items out in a list before it is written and reads them back into its map after it is read.
 */
using GameDevWare.Serialization;

public class DCHistorySerializer : ExtendedSaveItemSerializer<DailyChallengeHistory>
{
	public override object Deserialize(IJsonReader reader)
	{
		DailyChallengeHistory history = base.Deserialize(reader) as DailyChallengeHistory;
		if (history != null)
		{
			history.OnDeserialize();
		}
		return history;
	}

	public override void Serialize(IJsonWriter writer, object value)
	{
		DailyChallengeHistory history = value as DailyChallengeHistory;
		if (history != null)
		{
			history.OnSerialize();
		}
		base.Serialize(writer, value);
	}
}
