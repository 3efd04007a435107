/*
 * One gift of a RewardPart: the event's level that wins it and its reward pack.
 */
using System;

[Serializable]
public class RewardEventData
{
	public int level;

	public BaseRewardPack pack;
}
