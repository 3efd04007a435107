using System.Collections.Generic;
using Assets.Scripts.Core;
using System.Linq;
using SimpleJSON;

/// <summary>
///  Used to decouple the game product representation from Purchaser.Product that is part of UnityIAP
/// </summary>
public class IAPProduct : IIapProduct
{
	private IIapProductHandler _handler;

	public string Key { get; private set; }
	public string HistoryKey { get; private set; }
	public RewardsList RewardsList { get; private set; }
	public float PriceUSD { get; private set; }
	public int OfferVersion { get; private set; }
	public string PreviousKey { get; private set; }
	public IAPProductType Type { get; private set; }

	public bool IsOfferProduct
	{
		get { return Type == IAPProductType.OfferProduct; }
	}

	public IAPProduct( JSONNode jsonClass )
	{
		Key = jsonClass["productKey"];
		HistoryKey = Key;
		RewardsList = new RewardsList( jsonClass["rewards"].AsArray, "id" );
		PriceUSD = jsonClass["price"].AsFloat;
		Type = (IAPProductType)jsonClass["type"].AsInt;
	}

	public IAPProduct( IIapProductData data )
	{
		Key = data.Key;
		HistoryKey = string.IsNullOrEmpty( data.HistoryKey ) ? data.Key : data.HistoryKey;
		RewardsList = data.CreateRewardsList() ?? new RewardsList( new List<BaseReward>() );
		PriceUSD = data.UsdPrice;
		IAPProductType type;
		Type = System.Enum.TryParse( data.ProductType, out type ) ? type : IAPProductType.BankProduct;
	}

	public IAPProduct( ISpecialOfferProduct specialOfferProduct )
	{
		Key = specialOfferProduct.GetProductKey();
		HistoryKey = specialOfferProduct.GetHistoryKey();
		RewardsList = specialOfferProduct.GetRewardList();
		PriceUSD = specialOfferProduct.GetUSDPrice();
		OfferVersion = specialOfferProduct.GetOfferVersion();
		Type = IAPProductType.OfferProduct;
		PreviousKey = specialOfferProduct.GetPreviousProductKey();
	}

	public virtual bool IsProductInitialized()
	{
		return true;
	}

	public virtual string GetPrice()
	{
		return PriceUSD.ToString();
	}

	public virtual string GetCurrency()
	{
		return "USD";
	}

	public int GetCoinsValue()
	{
		CoinsReward reward = RewardsList.GetCoinsReward();
		return reward == null ? 0 : reward.GetAmount();
	}

	public int GetTotalCoinsValue()
	{
		return RewardsList.Rewards.Sum( x => x.GetCoinsValue() );
	}

	float IIapProduct.PriceUsd
	{
		get { return PriceUSD; }
	}

	public void SetHandler( IIapProductHandler handler )
	{
		_handler = handler;
	}

	/// <summary>
	/// Tells the product's handler (the offer pack or dialog that sells it) of its transaction's status.
	/// </summary>
	public void ChangeTxnStatus( TXN_RESULT result )
	{
		if ( _handler != null )
		{
			_handler.OnProductStatusChanged( this, result );
		}
	}

	/// <summary>
	/// The product was paid and validated: its handler gives what it sells; a product that no offer
	/// sells (a bank pack) gives its own rewards, and the purchase is kept in the history.
	/// </summary>
	public void Consume( bool sandbox )
	{
		if ( _handler != null )
		{
			_handler.OnProductPurchased( this, sandbox );
			return;
		}
		MonoSingleton<StorageController>.Instance.IAPHistory.AddNewPurchase( this, MonoSingleton<IapController>.Instance.SourceParams, OfferVersion );
		RewardsList.ReceiveAllRewards( RewardSourceType.Purchase );
		UIMainController.Instance.NotifyActiveWindows( new UIEventsArgs { eventType = UIEventType.ProductPurchased } );
	}
}
