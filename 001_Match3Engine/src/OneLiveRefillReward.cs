/*
 * Hearts given back, the amount of them.
 */
public class OneLiveRefillReward : BaseReward
{
	public OneLiveRefillReward(int amount)
		: base(amount, RewardType.OneLiveRefill)
	{
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
		// The receive data is not read; the stored amount goes straight to GameController as
		// hearts.
		MonoSingleton<GameController>.Instance.AddHearts(_amount);
	}

	/// <summary>
	/// The UI prefab name and the analytics name are the same string.
	/// </summary>
	public override string GetUIPrefabName()
	{
		return "lives";
	}

	public override string GetAnalyticsName()
	{
		return "lives";
	}
}
