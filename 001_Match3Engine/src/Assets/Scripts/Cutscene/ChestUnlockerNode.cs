/*
 * Supplies the text and icon for a quest condition tied to a chest type. The text is a localized
 * template with the chest's localized name inserted into it. The sprite comes from the shop
 * settings asset in the "settings" bundle.
 */
using System;
using Assets.Scripts.Core.Types;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
	[Serializable]
	[NodeGroup("Quest")]
	public class ChestUnlockerNode : EventUnlockerNodeBase
	{
		public ChestType chestType;
		
		public override string GetInfoText()
		{
			var first = "ChestCondition.ChestPart";
			string second;
			
			// Any chestType other than the three listed throws ArgumentOutOfRangeException.
			switch (chestType)
			{
				case ChestType.Bronze:
					second = "ChestConditionInfo.Bronze";
					break;
				case ChestType.Silver:
					second = "ChestConditionInfo.Silver";
					break;
				case ChestType.Gold:
					second = "ChestConditionInfo.Gold";
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			
			var firstLoc = Language.Get(second, "Collections");
			var secondLoc = Language.Get(first, "Collections");

			return string.Format(secondLoc, firstLoc);
		}

		public override Sprite GetSprite()
		{
			return AssetBundlesLoader.Instance.GetBundleAssetByName<UIShopData>("settings", "UIShopData", true).GetSpriteForChest(chestType);
		}
	}
}
