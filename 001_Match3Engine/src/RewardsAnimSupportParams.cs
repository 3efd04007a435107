/*
 * What the rewards' animation support dialog shows while rewards fly: the rewards, and the kinds of
 * rewards whose counters it shows besides theirs.
 */
public class RewardsAnimSupportParams
{
	public RewardsList rewardsList;
	public RewardType[] addRewardTypes;
}
