/*
 * Picks one weighted pack from its serialized list by each pack's Chance and returns that pack's
 * rewards. Those rewards are then rolled again by weight inside the pack. Returns null when no
 * pack is picked.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "RewardPack/PercentageRewardPack")]
public class PercentageRewardPack : BaseRewardPack
{
	[SerializeField]
	private WeightedRewardPack[] _weightedRewardPacks;

	public override IEnumerable<BaseReward> GetRewards()
	{
		WeightedRewardPack weightedRewardPack = SelectPack(_weightedRewardPacks);
		IEnumerable<BaseReward> result;
		if (weightedRewardPack != null)
		{
			IEnumerable<BaseReward> rewards = weightedRewardPack.GetRewards();
			result = rewards;
		}
		else
		{
			result = null;
		}
		return result;
	}

	public WeightedRewardPack SelectPack(WeightedRewardPack[] list)
	{
		int num = 0;
		int num2 = 0;
		for (int i = 0; i < list.Length; i++)
		{
			num += list[i].Chance;
		}
		// Random.Range on ints excludes the upper bound: chances 10 and 30 total 40, so a roll of
		// 0 to 9 picks the first and 10 to 39 the second.
		int num3 = Random.Range(0, num);
		for (int j = 0; j < list.Length; j++)
		{
			num2 += list[j].Chance;
			if (num3 < num2)
			{
				return list[j];
			}
		}
		// Reached when the list is empty or all chances are zero, since the roll of 0 is then
		// never below a running total.
		return null;
	}

	public WeightedRewardPack GetPack(int index)
	{
		WeightedRewardPack result;
		// Only a null or empty array yields null; an index out of range still throws.
		if (_weightedRewardPacks != null && _weightedRewardPacks.Length > 0)
		{
			WeightedRewardPack weightedRewardPack = _weightedRewardPacks[index];
			result = weightedRewardPack;
		}
		else
		{
			result = null;
		}
		return result;
	}
}
