/*
 * Holds the persisted progress of one challenge under short serialized keys: unlock count, state
 * stored as an int, saved end time and a start-scene flag. Both the constructor and Update set
 * only index, state and end time.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(DailyChallengeHistoryItemSerializer))]
public class DailyChallengeHistoryItem
{
	[ExtendedDataMember("i", null, DataMemberSerializationOptions.Required)]
	public string Id { get; private set; }

	[ExtendedDataMember("t", null, DataMemberSerializationOptions.Required)]
	public string Type { get; private set; }

	[ExtendedDataMember("m3i", null, DataMemberSerializationOptions.Required)]
	public int M3Index { get; set; }

	[ExtendedDataMember("s", typeof(int), DataMemberSerializationOptions.Required)]
	public DailyChallengeState CurrentState { get; set; }

	[ExtendedDataMember("et", null, DataMemberSerializationOptions.Required)]
	public int EndTime { get; set; }

	[ExtendedDataMember("lchss", null, DataMemberSerializationOptions.Required)]
	public bool LookedChallengeStartScene { get; set; }

	public int CurrentStateCode => (int)CurrentState;

	public DailyChallengeHistoryItem()
	{
	}

	public DailyChallengeHistoryItem(string id, int m3Index, DailyChallengeState state, int endTime, bool m3LevelStarted = false)
	{
		Id = id;
		M3Index = m3Index;
		CurrentState = state;
		EndTime = endTime;
	}

	/// <summary>
	/// Replaces all three values at once; there is no merging with the old ones.
	/// </summary>
	public void Update(int m3I, DailyChallengeState state, int endTime, bool m3LevelStarted = false)
	{
		M3Index = m3I;
		CurrentState = state;
		EndTime = endTime;
	}
}
