/*
 * Pairs a min-max use count with a weighted float reward pack.
 */
using System;

[Serializable]
public struct GoldenORSRewardSet
{
    public MinMaxValue useCount;
    public WeightedFloatRewardPack rewardPack;
}
