/*
 * Coins added to the player's balance.
 */
using DevToDev.Analytics;

/// <summary>
/// Wraps a coin amount as a reward: receiving it adds the amount to GameController's coins, and its
/// analytics, UI prefab and coin values all report that same amount.
/// </summary>
public class CoinsReward : BaseReward
{
	public CoinsReward(int amount)
		: base(amount, RewardType.Coins)
	{
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
		// A default RecieveRewardData passes ignoreSave as false and, through the negation, true
		// as the third argument.
		MonoSingleton<GameController>.Instance.AddCoins(_amount, recieveData.ignoreSave, !recieveData.dontRefreshUI);
	}

	public override void TrackProductMovement(ProductMovementSource source)
	{
		EventManager.Instance.Call<IProductMovementAnalytics>(delegate (IProductMovementAnalytics x)
		{
			x.TrackCurrencyMovement(CrossCurrency.Coins, _amount, source);
		});
	}

	public override string GetUIPrefabName()
	{
		return "coins";
	}

	public override int GetCoinsValue()
	{
		return _amount;
	}

	public override int GetReceivedCoinsValue()
	{
		return _amount;
	}

	public override string GetAnalyticsName()
	{
		return "coins";
	}
}
