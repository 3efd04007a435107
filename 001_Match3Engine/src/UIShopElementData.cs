/*
 * A shop lot's settings asset: its id, kind, save id (the key of its state in the saves), the object
 * and skin that it customises, its art, its prices, one a currency, and
 * a pet's reward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIShopElementData : ScriptableObject
{
	[Serializable]
	public class Price
	{
		public SoftCurrencyType currencyType;

		public int value;
	}

	public string id;

	public ShopElementType shopElementType;

	public int SaveId;

	public string elementName;

	public string SkinId;

	public AssetBundleSprite AssetBundleSprite;

	public List<Price> prices = new List<Price>();

	// The coins that an owned pet's icon pays.
	public int rewardCoins;
}
