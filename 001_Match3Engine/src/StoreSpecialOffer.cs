/*
 * Special offer sold as an in-app purchase product, read from JSON and resolved through the
 * IapController's product storage. The JSON gives the product key, the platform's store key and
 * price, and the key of the product this offer replaces. Prices shown to the player come from the
 * store products, not from the JSON price. Availability also needs the payment system and the
 * product to be initialized, and one-time offers stop being available once they are purchased.
 */
using System;
using Assets.Scripts.Core;
using SimpleJSON;

public class StoreSpecialOffer : SpecialOffer, ISpecialOfferProduct
{
	public string ProductKey { get; set; }

	public string StoreKey { get; set; }

	public string PreviousProductKey { get; set; }

	public float Price { get; set; }

	protected override void InitByJSON(JSONNode json)
	{
		base.InitByJSON(json);
		this.ProductKey = (string)json["productKey"]["key"];
		// The store key is read under the platform type name and the price under that name
		// prefixed with "$"; e.g. for a platform type p, it reads productKey.p and
		// productKey["$p"].
		this.StoreKey = (string)json["productKey"][ConstantsNetwork.GetPlatformType()];
		this.PreviousProductKey = (string)json["previousProductKey"]["key"];
		// Convert.ToSingle parses the price string with the current culture's number format.
		this.Price = Convert.ToSingle((string)json["productKey"]["$" + ConstantsNetwork.GetPlatformType()]);
	}

	public override string GetLocalizedOldPriceText()
	{
		var previousIAPProduct = this.GetPreviousIAPProduct();
		var price = previousIAPProduct.GetPrice();
		var currency = previousIAPProduct.GetCurrency();
		// Formatted as the price followed by the currency, e.g. "4.99 USD".
		return string.Format("{0} {1}", price, currency);
	}

	public override string GetLocalizedNewPriceText()
	{
		var currentIAPProduct = this.GetIAPProduct();
		var price = currentIAPProduct.GetPrice();
		var currency = currentIAPProduct.GetCurrency();
		return string.Format("{0} {1}", price, currency);
	}

	public override void Use()
	{
		var itemByProductKey = MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(this.GetProductKey());
		MonoSingleton<IapController>.Instance.BuyProductID(itemByProductKey);
	}

	public override bool IsAvailableOnLocation(SpecialOfferLocation location)
	{
		// Short-circuit order matters: the product is looked up only after the IAP controller
		// reports that it is initialized.
		return base.IsAvailableOnLocation(location) && MonoSingleton<IapController>.Instance.IsInitialized() && this.GetIAPProduct().IsProductInitialized() && (!this.OneTimePurchase || !MonoSingleton<StorageController>.Instance.IAPHistory.IsProductPurchased(this.GetIAPProduct()));
	}

	public override string GetAnalyticsId()
	{
		// Analytics use the store product's HistoryKey, while GetHistoryKey returns the offer's
		// own ProductKey.
		return this.GetIAPProduct().HistoryKey;
	}

	public IAPProduct GetPreviousIAPProduct()
	{
		var text = this.PreviousProductKey;
		return MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(text) as IAPProduct;
	}

	private IAPProduct GetIAPProduct()
	{
		var productKey = this.GetProductKey();
		return MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(productKey) as IAPProduct;
	}

	public string GetProductKey()
	{
		return this.ProductKey;
	}

	public RewardsList GetRewardList()
	{
		return this.RewardsList;
	}

	public float GetUSDPrice()
	{
		return this.Price;
	}

	public string GetMobileStoreKey()
	{
		return this.StoreKey;
	}

	public string GetHistoryKey()
	{
		return this.ProductKey;
	}

	public int GetOfferVersion()
	{
		return this.OfferVersion;
	}

	public string GetPreviousProductKey()
	{
		return this.PreviousProductKey;
	}
}
