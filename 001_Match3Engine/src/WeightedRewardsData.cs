/*
 * Serializable pairing of an integer weight with a reward data list.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class WeightedRewardsData
{
    public int weight;
    public List<RewardData> rewardsData;
}
