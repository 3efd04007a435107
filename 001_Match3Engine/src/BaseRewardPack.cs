/*
 * Abstract asset base; each pack subclass yields the BaseReward objects it grants.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseRewardPack : ScriptableObject
{
	public abstract IEnumerable<BaseReward> GetRewards();
}
