/*
 * The customisation catalogue's purchases (GameController.MyShop): a lot bought with coins costs its
 * coin price, and an unlocked lot is the player's. Without the coins the bank opens. The story unlocks a
 * lot by its id.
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
	}

	/// <summary>
	/// Unlocks the catalogue's lot of that id, as the story gives it; an unknown id unlocks nothing.
	/// </summary>
	public void UnlockLotSilent(string lotId)
	{
		ShopElement shopElement = Game.MagicBox.GetShopElementById(lotId);
		if (shopElement != null)
		{
			shopElement.UnlockElementSilent();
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
