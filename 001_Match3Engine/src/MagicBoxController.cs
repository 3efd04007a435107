/*
 * The magic box (the garden's shop catalogue): its lots (ShopElement), one a shop data asset
 * (UIShopElementData) under Resources/MagicBox, found by their id.
 * Written only as far as its callers use it so far.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagicBoxController
{
	private const string SHOP_DATA_PATH = "MagicBox";

	private readonly List<ShopElement> _shopElements = new List<ShopElement>();

	public MagicBoxController()
	{
		foreach (UIShopElementData data in Resources.LoadAll<UIShopElementData>(SHOP_DATA_PATH))
		{
			_shopElements.Add(new ShopElement(data));
		}
	}

	/// <summary>
	/// The lot with that id; null where the catalogue has none.
	/// </summary>
	public ShopElement GetShopElementById(string id)
	{
		return _shopElements.Find(x => x.Id == id);
	}
}
