/*
 * Unlimited hearts for the amount of seconds: no heart is lost while they last.
 */
public class InfiniteLivesReward : BaseReward
{
	public InfiniteLivesReward(int seconds)
		: base(seconds, RewardType.InfiniteLives)
	{
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
		MonoSingleton<GameController>.Instance.AddInfiniteHearts(_amount);
	}

	public override string GetUIPrefabName()
	{
		return "infinitelives";
	}

	public override string GetUIText()
	{
		return string.Format("{0}m", _amount / 60);
	}

	public override string GetAnalyticsName()
	{
		return "infinite_lives";
	}
}
