/*
 * Grants an amount of one cross-currency type through the currency getter. The movement is tracked
 * as that same currency type.
 */
using DevToDev.Analytics;

public class GameResourceReward : BaseReward
{
	private CrossCurrency _type;

	public GameResourceReward(CrossCurrency type, RewardType rewardType, int amount)
		: base(amount, rewardType)
	{
		_type = type;
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
        // The receive data flags are not passed on, so this call alone decides saving and UI
        // refresh.
        GameManager.Managers.CurrencyGetter.AddCurrency(_type, base.GetAmount());
	}

	public override void TrackProductMovement(ProductMovementSource source)
	{
		EventManager.Instance.Call<IProductMovementAnalytics>(delegate (IProductMovementAnalytics x)
		{
			x.TrackCurrencyMovement(_type, base.GetAmount(), source);
			return;
		});
	}

	public override string GetAnalyticsName()
	{
		// Lowercases the type, so a currency type named X gives game_resource_x.
		return string.Format("game_resource_{0}", _type.ToString().ToLower());
	}
}
