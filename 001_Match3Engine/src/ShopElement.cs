/*
 * A lot of the customisation catalogue, made from its shop data (UIShopElementData): locked until
 * the player buys or is given it. Its prices are its data's, one a currency. The kinds that
 * customise a building or an animal move the camera to their object and open its customisation.
 */
using System;
using UnityEngine;

public class ShopElement : BaseLockedObject
{
	public bool skinApplied;

	public UIShopElementData Data { get; private set; }

	public ShopElementType shopElementType
	{
		get { return Data.shopElementType; }
	}

	public int SaveId
	{
		get { return Data.SaveId; }
	}

	public string ElementName
	{
		get { return Data.elementName; }
	}

	public string SkinId
	{
		get { return Data.SkinId; }
	}

	public Sprite Sprite
	{
		get { return Data.AssetBundleSprite == null ? null : Data.AssetBundleSprite.GetSource(); }
	}

	public float CostCoins
	{
		get { return GetPrice(SoftCurrencyType.Coins); }
	}

	public ShopElement(UIShopElementData shopElementData)
	{
		Data = shopElementData;
		Id = shopElementData.id;
		Locked = true;
	}

	/// <summary>
	/// The price in that currency; 0 where the lot has none in it.
	/// </summary>
	public int GetPrice(SoftCurrencyType currency)
	{
		UIShopElementData.Price price = Data.prices.Find(x => x.currencyType == currency);
		return price == null ? 0 : price.value;
	}

	public bool CanPurchase(SoftCurrencyType currency, int amount)
	{
		return Locked && amount >= GetPrice(currency);
	}

	public bool IsPurchased()
	{
		return !Locked;
	}

	public bool IsDress()
	{
		return shopElementType == ShopElementType.CharacterSkin || shopElementType == ShopElementType.PetSkin;
	}

	public virtual void UnlockElementSilent()
	{
		Locked = false;
	}

	/// <summary>
	/// A purchase without the customisation's preview: the camera goes to the object, then the
	/// purchase is made.
	/// </summary>
	public void OnFastPurchase(bool preview, Action targetReachedCallback)
	{
		FocusOnTarget(targetReachedCallback);
	}

	protected virtual void FocusOnTarget(Action targetReachedCallback = null)
	{
		EventHelper.SafeCall(targetReachedCallback);
	}
}
