/*
 * Tracks free roulette spins for each roulette id in one saved list. AddFreeSpin creates an entry
 * on first use and records where the spin came from. UseSpin spends one spin and reports its
 * source. The other methods read counts or ids from the same list. All lookups take the first
 * entry whose Id matches, so each id is meant to appear once.
 */
using System.Collections.Generic;
using System.Linq;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<RouletteHistoryItem>))]
public class RouletteHistoryItem
{
	/// <summary>
	/// Parameterless constructor, kept alongside the id constructor; Id has a private setter, so
	/// code outside this class sets it only through the other constructor.
	/// </summary>
	public RouletteHistoryItem() {}

	public RouletteHistoryItem(string id) {
		Id = id;
	}

	[ExtendedDataMember("i", DataMemberSerializationOptions.EncodeDefaultValue)]
	public string Id { get; private set; }
	
	[ExtendedDataMember("f", DataMemberSerializationOptions.EncodeDefaultValue)]
	public int FreeSpins { get; set; }
	
	[ExtendedDataMember("u", DataMemberSerializationOptions.EncodeDefaultValue)]
	public int SpinsUsed { get; set; }
	
	[ExtendedDataMember("p", DataMemberSerializationOptions.EncodeDefaultValue)]
	public int Purchased { get; set; }
	
	[ExtendedDataMember("t", DataMemberSerializationOptions.EncodeDefaultValue)]
	public int TournamentRewards { get; set; }
}

[TypeSerializer(typeof(ExtendedSaveItemSerializer<RouletteBlock>))]
public class RouletteBlock
{
	public RouletteBlock() {}
	
	/// <summary>
	/// The only state of RouletteBlock and the only member saved, under key "l"; it starts empty
	/// and ClearAll empties it again.
	/// </summary>
	[ExtendedDataMember("l", DataMemberSerializationOptions.EncodeDefaultValue)]
	private List<RouletteHistoryItem> _list = new List<RouletteHistoryItem>();

    public void ClearAll() {
		_list.Clear();
	}

    public bool IsFreeSpin(string id) {
		RouletteHistoryItem item = _list.FirstOrDefault(x => id == x.Id);
		// An id with no entry counts the same as one with zero spins.
		return item != null && item.FreeSpins > 0;
	}

	public int GetFreeSpinsCount() {
		// Total across all ids, e.g. entries with 2 and 3 free spins give 5; an empty list gives
		// 0.
		return _list.Sum(x => x.FreeSpins);
	}

    public int GetFreeSpinsCount(string id) {
	    RouletteHistoryItem item = _list.FirstOrDefault(x => id == x.Id);
	    return item == null ? 0 : item.FreeSpins;
	}

    public void AddFreeSpin(string id, RewardSourceType sourceType) {
		// Adding to an unknown id creates its entry, so the first AddFreeSpin("a", Purchase)
		// leaves FreeSpins 1 and Purchased 1.
		RouletteHistoryItem item = _list.FirstOrDefault(x => id == x.Id);
		if (item == null) {
			item = new RouletteHistoryItem(id);
			_list.Add(item);
		}
		item.FreeSpins++;
		// Any source other than Purchase or Tournament raises only FreeSpins.
		switch (sourceType) {
			case RewardSourceType.Purchase:
				item.Purchased++;
				break;
			case RewardSourceType.Tournament:
				item.TournamentRewards++;
				break;
		}
	}

	public bool UseSpin(string id, out RewardSourceType type) {
		type = RewardSourceType.Default;
		RouletteHistoryItem item = _list.FirstOrDefault(x => id == x.Id);
		// Nothing changes when the id is missing or out of spins; the method then returns false
		// and type stays Default.
		if (item != null && item.FreeSpins > 0) {
			item.FreeSpins--;
			item.SpinsUsed++;
			// Tournament spins are spent before purchased ones, by counter rather than by the
			// order they were added. Example: after adding Tournament, Purchase, Tournament, three
			// calls report Tournament, Tournament, then Purchase.
			if (item.TournamentRewards > 0) {
				type = RewardSourceType.Tournament;
				item.TournamentRewards--;
			} else if (item.Purchased > 0) {
				type = RewardSourceType.Purchase;
				item.Purchased--;
			}
			return true;
		}
		return false;
	}

    public int SpinsUsed(string id) {
		RouletteHistoryItem item = _list.FirstOrDefault(x => id == x.Id);
		return item == null ? 0 : item.SpinsUsed;
	}
        
	public IEnumerable<string> GetRouletteIds() {
		// Yields ids lazily by index from the live list, so the count is read again at each step.
		for (int x = 0; x < _list.Count; x++) {
			yield return _list[x].Id;
		} 
	}
}
