/*
 * Keeps one progress record per challenge id in a dictionary, along with the FUE step counters.
 * The custom serializer persists the list container instead of the dictionary. OnSerialize copies
 * the dictionary into the list before writing, and OnDeserialize rebuilds the dictionary from the
 * list after reading.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[TypeSerializer(typeof(DCHistorySerializer))]
public class DailyChallengeHistory
{
	private Dictionary<string, DailyChallengeHistoryItem> _items = new Dictionary<string, DailyChallengeHistoryItem>();

	[ExtendedDataMember("fue", null, DataMemberSerializationOptions.Required)]
	public int FUEStep { get; set; }

	[ExtendedDataMember("fuep", null, DataMemberSerializationOptions.Required)]
	public int FUEPlantStep { get; set; }

	[ExtendedDataMember("dc", null, DataMemberSerializationOptions.Required)]
	private List<DailyChallengeHistoryItem> ItemsSerializationContainer { get; set; }

	/// <summary>
	/// Combines steps as bit flags with OR, so adding a flag that is already set changes nothing.
	/// </summary>
	public void AddFUEPlantFlag(DailyChallengeSystem.FUEsPlantStep add)
	{
		DailyChallengeSystem.FUEsPlantStep currentStep = (DailyChallengeSystem.FUEsPlantStep)FUEPlantStep;
		FUEPlantStep = (int)currentStep | (int)add;
	}

	/// <summary>
	/// Overwrites index, state and end time if the id exists, otherwise inserts a new record.
	/// </summary>
	public void UpdateDailyChallengeHistoryItem(string id, DailyChallengeType type, int m3Index, DailyChallengeState state, int endTime)
	{
		DailyChallengeHistoryItem value;
		if (_items.TryGetValue(id, out value))
		{
			value.Update(m3Index, state, endTime);
		}
		else
		{
			_items.Add(id, new DailyChallengeHistoryItem(id, m3Index, state, endTime));
		}
	}

	public void AddDailyChallengehistoryItem(string id, DailyChallengeType type, int m3Index, int stateCode, int endTime)
	{
		UpdateDailyChallengeHistoryItem(id, type, m3Index, (DailyChallengeState)stateCode, endTime);
	}

	public IEnumerable<DailyChallengeHistoryItem> GetItems()
	{
		return _items.Values;
	}

	/// <summary>
	/// Returns null when the id is unknown.
	/// </summary>
	public DailyChallengeHistoryItem GetItemById(string id)
	{
		if (_items.ContainsKey(id))
		{
			return _items[id];
		}
		return default(DailyChallengeHistoryItem);
	}

	public void RemoveById(string id)
	{
		_items.Remove(id);
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so this must run once, on an empty dictionary,
	/// with unique ids in the list.
	/// </summary>
	public void OnDeserialize()
	{
		if (ItemsSerializationContainer != null)
		{
			foreach (DailyChallengeHistoryItem item in ItemsSerializationContainer)
			{
				_items.Add(item.Id, item);
			}
		}
	}

	public void OnSerialize()
	{
		if (ItemsSerializationContainer == null)
		{
			ItemsSerializationContainer = new List<DailyChallengeHistoryItem>();
		}
		// Clearing first keeps repeated saves from piling up copies of the same records.
		ItemsSerializationContainer.Clear();
		ItemsSerializationContainer.AddRange(_items.Values);
	}
}
