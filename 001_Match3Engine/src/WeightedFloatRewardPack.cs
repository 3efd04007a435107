/*
 * A reward pack that gives the rewards of one of its packs, drawn by float weights: the pack at an
 * index has the weight at that index, and its chance is its weight over the sum (RandFuncs.Sample).
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "RewardPack/WeightedFloatRewardPack")]
public class WeightedFloatRewardPack : BaseRewardPack
{
	[SerializeField]
	private BaseRewardPack[] _packs;

	[SerializeField]
	private float[] _weights;

	public override IEnumerable<BaseReward> GetRewards()
	{
		if (_packs == null || _packs.Length == 0)
		{
			return null;
		}
		return _packs[RandFuncs.Sample(_weights)].GetRewards();
	}
}
