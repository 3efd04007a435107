/*
 * Jackpot reward with a fixed analytics name, an empty UI prefab name and a receive step that does
 * nothing.
 */
using DevToDev.Analytics;

public class JackpotReward : BaseReward
{
	public JackpotReward(int amount)
		: base(amount, RewardType.Jackpot)
	{
	}

	public override string GetAnalyticsName()
	{
		return "jackpot";
	}

	public override string GetUIPrefabName()
	{
		return string.Empty;
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
	}
}
