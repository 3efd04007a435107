/*
 * Adds the amount as extra moves to the current match-three session logic, shown in the UI as a
 * plus-prefixed amount.
 */
using Match3Engine;

public class Match3MovesReward : BaseReward
{
	public Match3MovesReward(int amount, RewardType rewardType)
		: base(amount, rewardType)
	{
	}

	public override string GetAnalyticsName()
	{
		return "match3_moves";
	}

	public override string GetUIPrefabName()
	{
		return "match3_moves";
	}

	public override string GetUIText()
	{
		return $"+{_amount}";
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
		SessionAssistant.logic.AddExtraMoves(_amount);
	}
}
