/*
 * Chest key reward with a fixed analytics name, an empty UI prefab name and a receive step that
 * does nothing.
 */
using DevToDev.Analytics;

public class ChestKeyReward : BaseReward
{
	public ChestKeyReward(int amount)
		: base(amount, RewardType.ChestKey)
	{
	}

	public override string GetAnalyticsName()
	{
		return "chest_key";
	}

	public override string GetUIPrefabName()
	{
		return string.Empty;
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
	}
}
