/*
 * The shop's art settings asset, loaded from the settings bundle: the picture of each kind of chest.
 * Written only as far as its callers in the build use it so far.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.Types;
using UnityEngine;

public class UIShopData : ScriptableObject
{
	[Serializable]
	public class ChestSprite
	{
		public ChestType chestType;

		public Sprite sprite;
	}

	public List<ChestSprite> chestSprites = new List<ChestSprite>();

	/// <summary>
	/// Null for a chest that the asset holds no picture of.
	/// </summary>
	public Sprite GetSpriteForChest(ChestType chestType)
	{
		ChestSprite chest = chestSprites.Find(x => x.chestType == chestType);
		return chest != null ? chest.sprite : null;
	}
}
