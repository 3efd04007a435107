/*
 * Asset listing fixed reward data. Every call builds new reward objects, one per entry, in list
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "RewardPack/SimpleRewardPack")]
public class SimpleRewardPack : BaseRewardPack
{
	public List<RewardData> rewardsData;

	public override IEnumerable<BaseReward> GetRewards()
	{
		// The capacity matches the entry count, so the list never has to grow.
		List<BaseReward> list = new List<BaseReward>(rewardsData.Count);
		for (int i = 0; i < rewardsData.Count; i++)
		{
			list.Add(BaseReward.CreateRewardByRewardData(rewardsData[i]));
		}
		return list;
	}
}
