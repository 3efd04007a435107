/*
 * The rewards of a line event's check point that wait to be taken (LineEventPart.GetPendingReward),
 * as the line's window shows them.
 */
public class LineRewardsList
{
	public RewardsList rewardsList;
}
