/*
 * Grants a number of one booster type through the game controller and reports that movement to
 * product-movement analytics. UI prefab names and the analytics name are all built from the
 * lowercased booster type. The coin value multiplies the amount by the per-booster price from game
 * settings.
 */
using DevToDev.Analytics;
using System;

public class BoosterReward : BaseReward
{
	private BoosterType _boosterType;

	public BoosterReward(BoosterType boosterType, RewardType rewardType, int amount)
		: base(amount, rewardType)
	{
		_boosterType = boosterType;
	}
    
	public BoosterType GetBoosterType()
	{
		return _boosterType;
	}

	public override string ToString()
	{
		return "BoosterReward";
	}

	/// <summary>
	/// The receive data argument is ignored; the amount goes straight to the game controller's
	/// booster count.
	/// </summary>
	public override void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData))
	{
		MonoSingleton<GameController>.Instance.AddBooster(_boosterType, _amount);
	}

	public override void TrackProductMovement(ProductMovementSource source)
	{
		EventManager.Instance.Call<IProductMovementAnalytics>(delegate (IProductMovementAnalytics x)
		{
			x.TrackBoosterMovement(_boosterType, _amount, source);
			return;
		});
	}

	public override string GetUIPrefabName()
	{
		return _boosterType.ToString().ToLower();
	}

	public override string GetUIPrefabNameSpecialOffers()
	{
		return "booster_" + _boosterType.ToString().ToLower();
	}

	public override int GetCoinsValue()
	{
		// Example: an amount of 3 with a settings price of 50 gives 150 coins.
		int num = _amount * ResourceManager.GetGameSettings().GetBoosterPrice(_boosterType);
		return num;
	}

	public override string GetUITextForFriendInvitation()
	{
		string uITextForFriendInvitation = base.GetUITextForFriendInvitation();
		// A null or empty base text stays empty; any other text T becomes "Tx".
		return string.IsNullOrEmpty(uITextForFriendInvitation) ? string.Empty : (uITextForFriendInvitation + "x");
	}

	public override string GetAnalyticsName()
	{
		return string.Format("booster_{0}", _boosterType.ToString().ToLower());
	}
}
