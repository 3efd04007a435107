/*
 * Reward pack asset holding weighted groups of reward data plus its own Chance, which
 * PercentageRewardPack reads. Each GetRewards call rolls one group and builds every reward in it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(menuName = "RewardPack/WeightedRewardPack")]
public class WeightedRewardPack : BaseRewardPack
{
	[SerializeField]
	private int _packChance;

	[SerializeField]
	private WeightedRewardsData[] _elements;

	public WeightedRewardsData[] Rewars
	{
		get
		{
			return _elements;
		}
	}

	public int Chance
	{
		get
		{
			return _packChance;
		}
		set
		{
			_packChance = value;
		}
	}

	public override IEnumerable<BaseReward> GetRewards()
	{
		int totalWeight = _elements.Sum((WeightedRewardsData x) => x.weight);
		// Example: weights 1 and 3 sum to 4, so a roll of 0 picks the first group and a roll of 1
		// to 3 picks the second.
		int randomPoint = Random.Range(0, totalWeight);
		int currentValue = 0;
		for (int i = 0; i < _elements.Length; i++)
		{
			WeightedRewardsData weightedRewardsData = _elements[i];
			currentValue += weightedRewardsData.weight;
			if (randomPoint < currentValue)
			{
				List<BaseReward> list = new List<BaseReward>(weightedRewardsData.rewardsData.Count);
				for (int j = 0; j < weightedRewardsData.rewardsData.Count; j++)
				{
					list.Add(BaseReward.CreateRewardByRewardData(weightedRewardsData.rewardsData[j]));
				}
				return list;
			}
		}
		// Reached only when there are no elements or every weight is zero.
		return null;
	}
}
