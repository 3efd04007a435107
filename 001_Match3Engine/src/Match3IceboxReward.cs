/// <summary>
/// Match-three reward that replaces a random chip with a rainbow once per unit of amount, each slot
/// chosen under the session logic's rainbow slot condition.
/// </summary>
public class Match3IceboxReward : BaseReward
{
	public Match3IceboxReward(int amount, RewardType rewardType)
		: base(amount, rewardType)
	{
	}

	public override string GetAnalyticsName()
	{
		return "match3_icebox";
	}

	public override string GetUIPrefabName()
	{
		 return "match3_icebox";
	}

	public override string GetUIText()
	{
		// The amount is shown with a plus sign, so 2 reads "+2".
		return $"+{_amount}";
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
		for (int i = 0; i < _amount; i++)
		{
			MonoSingleton<Match3Engine.FieldAssistant>.Instance.ReplaceRandomChipToRainbow(Match3Engine.SessionAssistant.logic.RandomSlotForRainbowCondition);
		}
	}
}
