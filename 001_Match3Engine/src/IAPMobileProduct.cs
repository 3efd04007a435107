/*
 * An in-app product of the mobile store: its id in the store, its kind for the store, and the store's
 * product once the store has initialized, which gives the localized price and currency. A special
 * offer's product is a consumable of the offer's store id.
 */
using System;
using UnityEngine.Purchasing;

public class IAPMobileProduct : IAPProduct
{
	public IAPMobileProduct(IIapProductData data)
		: base(data)
	{
		MobileKey = string.IsNullOrEmpty(data.MobileStoreKey) ? data.Key : data.MobileStoreKey;
		ProductType type;
		ProductType = Enum.TryParse(data.ProductType, true, out type) ? type : ProductType.Consumable;
	}

	public IAPMobileProduct(ISpecialOfferProduct specialOfferProduct)
		: base(specialOfferProduct)
	{
		MobileKey = string.IsNullOrEmpty(specialOfferProduct.GetMobileStoreKey()) ? Key : specialOfferProduct.GetMobileStoreKey();
		ProductType = ProductType.Consumable;
	}

	public string MobileKey { get; private set; }

	public ProductType ProductType { get; private set; }

	public Product MobileProductData { get; set; }

	public override bool IsProductInitialized()
	{
		return MobileProductData != null;
	}

	public override string GetPrice()
	{
		return IsProductInitialized() ? MobileProductData.metadata.localizedPrice.ToString() : base.GetPrice();
	}

	public override string GetCurrency()
	{
		return IsProductInitialized() ? MobileProductData.metadata.isoCurrencyCode : base.GetCurrency();
	}
}
