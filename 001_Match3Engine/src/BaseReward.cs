/*
 * A reward of some type and amount. Each kind of reward gives itself to the player (ReceiveReward),
 * names itself for the UI prefab that shows it and for the analytics, and tells its worth in coins.
 * CreateRewardByType and CreateRewardByRewardData make the reward of a type from its data; the kinds
 * of the roulette, the pets, the town and the shop are made in BaseReward.Kinds.cs.
 */
using UnityEngine;

public abstract partial class BaseReward
{
	protected int _amount;

	protected RewardType _rewardType;

	protected BaseReward()
		: this(0, RewardType.Undefined)
	{
	}

	protected BaseReward(int amount, RewardType rewardType)
	{
		_amount = amount;
		_rewardType = rewardType;
	}

	public int GetAmount()
	{
		return _amount;
	}

	public void SetAmount(int amount)
	{
		_amount = amount;
	}

	public RewardType GetRewardType()
	{
		return _rewardType;
	}

	public abstract void ReceiveReward(RecieveRewardData recieveData = default(RecieveRewardData));

	/// <summary>
	/// What is done after the reward is received and shown; nothing for most rewards.
	/// </summary>
	public virtual void DoPostAction()
	{
	}

	public virtual void TrackProductMovement(ProductMovementSource source)
	{
	}

	public virtual bool IsReceivableFromRoulette()
	{
		return true;
	}

	public virtual string GetUIPrefabName()
	{
		return _rewardType.ToString().ToLower();
	}

	public virtual string GetUIPrefabNameSpecialOffers()
	{
		return GetUIPrefabName();
	}

	public virtual string GetUIText()
	{
		return _amount.ToString();
	}

	public virtual string GetUITextForFriendInvitation()
	{
		return _amount > 0 ? _amount.ToString() : string.Empty;
	}

	/// <summary>
	/// The reward's worth in coins.
	/// </summary>
	public virtual int GetCoinsValue()
	{
		return 0;
	}

	/// <summary>
	/// The coins that receiving the reward adds to the balance.
	/// </summary>
	public virtual int GetReceivedCoinsValue()
	{
		return 0;
	}

	public virtual string GetAnalyticsName()
	{
		return _rewardType.ToString().ToLower();
	}

	/// <summary>
	/// The analytics name with the amount.
	/// </summary>
	public virtual string GetFullAnalyticsName()
	{
		return string.Format("{0}_{1}", GetAnalyticsName(), _amount);
	}

	public static BaseReward CreateRewardByRewardData(RewardData data)
	{
		return CreateRewardByType(data.type, data.amount, data.itemId, null);
	}

	/// <summary>
	/// reqName names the item, pet, building or roulette of the reward; additionalName its skin.
	/// </summary>
	public static BaseReward CreateRewardByType(RewardType type, int amount, string reqName = null, string additionalName = null)
	{
		switch (type)
		{
			case RewardType.Coins:
				return new CoinsReward(amount);
			case RewardType.BoosterBroom:
				return new BoosterReward(BoosterType.Broom, type, amount);
			case RewardType.BoosterDoubleIcecream:
				return new BoosterReward(BoosterType.DoubleIcecream, type, amount);
			case RewardType.BoosterMixAndDouble:
				return new BoosterReward(BoosterType.MixAndDouble, type, amount);
			case RewardType.BoosterTripleAndDouble:
				return new BoosterReward(BoosterType.TripleAndDouble, type, amount);
			case RewardType.BoosterSwap:
				return new BoosterReward(BoosterType.Swap, type, amount);
			case RewardType.BoosterIcecreamBox:
				return new BoosterReward(BoosterType.IcecreamBox, type, amount);
			case RewardType.OneLiveRefill:
				return new OneLiveRefillReward(amount);
			case RewardType.InfiniteLives:
				return new InfiniteLivesReward(amount);
			case RewardType.Keys:
				return new KeysReward(amount);
			case RewardType.Frendies:
				return new FrendiesReward(amount);
			case RewardType.ChestKey:
				return new ChestKeyReward(amount);
			case RewardType.Jackpot:
				return new JackpotReward(amount);
		}
		BaseReward reward = null;
		CreateKindReward(type, amount, reqName, additionalName, ref reward);
		if (reward == null)
		{
			Debug.LogErrorFormat("No reward of type {0}", type);
		}
		return reward;
	}

	static partial void CreateKindReward(RewardType type, int amount, string reqName, string additionalName, ref BaseReward reward);
}
