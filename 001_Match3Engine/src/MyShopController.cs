/*
 * The customisation catalogue's purchases (GameController.MyShop): a lot bought with coins costs its
 * coin price, and an unlocked lot is the player's (kept in the saves by the magic box; a building's skin
 * is then the building's to wear). Without the coins the bank opens. The story unlocks a lot by its id.
 */
using UnityEngine;

public class MyShopController
{
	private static GameController Game
	{
		get { return MonoSingleton<GameController>.Instance; }
	}

	public bool HasEnoughtMoney(ShopElement shopElement)
	{
		return Game.GetCoins() >= (int)shopElement.CostCoins;
	}

	public void BuyByCoins(ShopElement shopElement)
	{
		Game.TrySpendCoins((int)shopElement.CostCoins);
	}

	/// <summary>
	/// The lots' data hold no price in stars: nothing is taken.
	/// </summary>
	public void BuyByStars(ShopElement shopElement)
	{
	}

	public void UnlockElement(ShopElement shopElement)
	{
		shopElement.UnlockElementSilent();
		BuildingCollectionElementBase buildingLot = shopElement as BuildingCollectionElementBase;
		if (buildingLot != null && buildingLot.Building != null)
		{
			BuildingSkinOption skin = buildingLot.GetBuildingSkinOption();
			if (skin != null)
			{
				skin.Purchased = true;
				buildingLot.Building.TryUpdateCustomization(skin);
			}
		}
		Game.MagicBox.Save();
	}

	/// <summary>
	/// Unlocks the lot, then tells onComplete (no quest goes with a lot's unlock here).
	/// </summary>
	public void UnlockElement(ShopElement shopElement, System.Action<Assets.Scripts.Quests.Quest> onComplete)
	{
		UnlockElement(shopElement);
		if (onComplete != null)
		{
			onComplete(null);
		}
	}

	/// <summary>
	/// The customisation window's purchase: an owned lot is kept; one not owned is bought with its
	/// coins, or else the bank opens and false is returned.
	/// </summary>
	public bool TryUnlockElementFromCustomization(ShopElement shopElement)
	{
		if (!shopElement.Locked)
		{
			return true;
		}
		if (!HasEnoughtMoney(shopElement))
		{
			ShowBankOffersPopUp(shopElement, true);
			return false;
		}
		BuyByCoins(shopElement);
		UnlockElement(shopElement);
		return true;
	}

	/// <summary>
	/// Unlocks the catalogue's lot of that id, as the story gives it; an unknown id unlocks nothing.
	/// </summary>
	public void UnlockLotSilent(string lotId)
	{
		ShopElement shopElement = Game.MagicBox.GetShopElementById(lotId);
		if (shopElement != null)
		{
			UnlockElement(shopElement);
		}
	}

	public void ShowBankOffersPopUp(ShopElement shopElement, bool immediately)
	{
		UIPopupWindow window = UIMainController.Instance.GetWindow<UIPopupWindow>("BankPopup");
		if (window != null)
		{
			window.OpenWindow();
		}
	}
}
