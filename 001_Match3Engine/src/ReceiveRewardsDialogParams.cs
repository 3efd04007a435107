using System;

/// <summary>
/// What the dialog that shows received rewards is given: the rewards, its title, what is done once
/// their animation has played, and the reward type whose counter the rewards fly to (Undefined: each
/// to its own).
/// </summary>
public class ReceiveRewardsDialogParams
{
	public RewardsList rewardList;
	public string titleText;
	public Action onReceiveReward;
	public RewardType endPointRewardType = RewardType.Undefined;
}
