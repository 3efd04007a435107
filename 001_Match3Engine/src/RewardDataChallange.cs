/*
 * Challenge rewards granted at a given level count.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct RewardDataChallange
{
    public int levelCount;
    public List<ChallengeRewardData> rewards;
}
