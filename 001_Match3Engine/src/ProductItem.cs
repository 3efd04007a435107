/*
 * Pairs a local store product record with a Unity Purchasing product, whose metadata supplies the
 * localized price and currency. MobileProductData must be set before GetPrice or GetCurrency is
 * called.
 */
using UnityEngine.Purchasing;

public class ProductItem
{
	private Product _mobileProductData;
	private StoreProductData _localProductData;

	public ProductItem( StoreProductData localProductData )
	{
		_localProductData = localProductData;
	}

	public Product MobileProductData
	{
		set { _mobileProductData = value; }
	}

	public StoreProductData LocalProductData
	{
		get { return _localProductData; }
	}

	public string GetPrice()
	{
		return _mobileProductData.metadata.localizedPrice.ToString();
	}

	public string GetCurrency()
	{
		return _mobileProductData.metadata.isoCurrencyCode;
	}
}
