/*
 * One reward of a RewardProductPart: its pack of products, the level (the event's progress) at which
 * it is won, and whether it was received.
 */
using System;
using Products;

[Serializable]
public class RewardProductEventData
{
    public ProductRewardPack pack;
    public int level;

    [NonSerialized]
    public bool Received;
}
