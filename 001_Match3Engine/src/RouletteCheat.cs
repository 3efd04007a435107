/*
 * Parses a debug code that limits which sectors a spin may land on. An "i<number>" part picks a
 * roulette item by its position in the items collection, and an "s<number>" part picks a sector
 * index. CheckSector uses the sector index if one was given; otherwise a sector passes when any of
 * its rewards passes CheckReward.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class RouletteCheat
{
	private static Regex _rouletteItemRegex = new Regex("i([\\d]+)");
	private static Regex _sectorIndexRegex = new Regex("s([\\d]+)");
	private string _cheatCode;
	private RouletteItem _ri;
	private int _sectorIndex = -1;

	public void SetCheatCode(string cheatCode)
	{
		_cheatCode = cheatCode.ToLower();
		// Clears the previous code's choices, so a new code without those parts does not keep
		// them.
		_ri = null;
		_sectorIndex = -1;
		var m = _rouletteItemRegex.Match(_cheatCode);
		if (m.Success)
		{
			_ri = ResourceManager.GetRouletteItemsCollections().GetItemByIndex(Convert.ToInt32(m.Groups[1].Value));
		}
		m = _sectorIndexRegex.Match(_cheatCode);
		if (m.Success)
		{
			_sectorIndex = Convert.ToInt32(m.Groups[1].Value);
		}
	}
	
	public bool IsEnabled()
	{
		return !string.IsNullOrEmpty(_cheatCode);
	}

	public bool CheckSector(RouletteSector rs)
	{
		if (_sectorIndex >= 0)
		{
			return _sectorIndex == rs.Index;
		}
		return rs.GetRewardList().Rewards.Any(x => CheckReward(x));
	}

	public bool CheckReward(BaseReward br)
	{
		if (_ri != null)
		{
			var rir = br as RouletteItemReward;
			return rir != null && rir.ItemId == _ri.name;
		}
		// The single letters c, b, k and l each match only their own reward type, checked by exact
		// comparison with the whole lowercased code.
		if ("c".Equals(_cheatCode))
		{
			return br as CoinsReward != null;
		}
		if ("b".Equals(_cheatCode))
		{
			return br as BoosterReward != null;
		}
		if ("k".Equals(_cheatCode))
		{
			return br as KeysReward != null;
		}
		if ("l".Equals(_cheatCode))
		{
			return br as InfiniteLivesReward != null;
		}

		// Any other code, including one with only a sector part, accepts every reward.
		return true;
	}
}
