/*
 * Grants keys through the keys currency holder, honouring the save and UI flags from the receive
 * data, and tracks them as a Keys currency movement.
 */
using DevToDev.Analytics;

public class KeysReward : BaseReward
{
	public KeysReward(int amount)
		: base(amount, RewardType.Keys)
	{
	}

	public override string GetUIPrefabName()
	{
		return "keys";
	}

	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
        // ignoreSave passes as is and dontRefreshUI is inverted, so default data passes false and
        // true.
        GameManager.Managers.CurrencyGetter.FindForKeys().AddKeys(base.GetAmount(), recieveData.ignoreSave, !recieveData.dontRefreshUI);
	}

	public override void TrackProductMovement(ProductMovementSource source)
	{
		EventManager.Instance.Call<IProductMovementAnalytics>(delegate (IProductMovementAnalytics x)
		{
			x.TrackCurrencyMovement(CrossCurrency.Keys, _amount, source);
			return;
		});
	}

	public override string GetAnalyticsName()
	{
		return "keys";
	}
}
