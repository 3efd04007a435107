/*
 * Grants the amount as Frendies currency through the friendly currency holder and reports it to
 * analytics as a Frendies currency movement.
 */
using DevToDev.Analytics;

public class FrendiesReward : BaseReward
{
	public FrendiesReward(int amount)
		: base(amount, RewardType.Frendies)
	{
	}

	public override string GetUIPrefabName()
	{
		return "FrendiesUI";
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
        // The receive data flags are not used here, unlike in KeysReward.
        GameManager.Managers.CurrencyGetter.FindForFriendly().AddFrendies(base.GetAmount());
	}

	public override void TrackProductMovement(ProductMovementSource source)
	{
		EventManager.Instance.Call<IProductMovementAnalytics>(delegate (IProductMovementAnalytics x)
		{
			x.TrackCurrencyMovement(CrossCurrency.Frendies, base.GetAmount(), source);
			return;
		});
	}

	public override string GetAnalyticsName()
	{
		return "friendies";
	}
}
