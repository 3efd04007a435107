/// <summary>
/// Match-three in-session reward that turns random chips into powerups of the stored radius, one
/// per unit of amount. Its analytics and prefab names come from the radius, and its UI text comes
/// from the amount.
/// </summary>
public class Match3BoosterReward : BaseReward
{
	private int _radius;

	public Match3BoosterReward(int radius, RewardType rewardType, int amount)
		: base(amount, rewardType)
	{
		_radius = radius;
	}

	public override string GetAnalyticsName()
	{
		return $"match3_radius_{_radius}";
	}

	public override string GetUIPrefabName()
	{
		return $"match3_radius_{_radius}";
	}

	public override string GetUIText()
	{
		return $"+{_amount}";
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
		// An amount of 3 calls the replacement three times; zero or a negative amount places none.
		for (int i = 0; i < _amount; i++)
		{
			MonoSingleton<Match3Engine.FieldAssistant>.Instance.ReplaceRandomChipToPowerup(_radius, Match3Engine.SessionAssistant.logic.RandomSlotForBombCondition, true);
		}
	}
}
