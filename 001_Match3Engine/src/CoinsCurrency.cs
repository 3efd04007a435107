/*
 * The coins' currency asset (CrossCurrency.Coins), one of the currencies that the game's currency manager
 * (GameController.CurrencyGetter) lists: the player's progress's Coins, through GameController's coins
 * (each change saved and shown); coins are taken only when there are enough of them.
 */
using UnityEngine;

public class CoinsCurrency : ScriptableObject, ICurrency
{
	public CrossCurrency GetCurrent()
	{
		return CrossCurrency.Coins;
	}

	public int GetCurrency()
	{
		return GameController.Instance.GetCoins();
	}

	public void AddCurrency(int value)
	{
		GameController.Instance.AddCoins(value);
	}

	public void TakeCurrency(int value)
	{
		GameController.Instance.TrySpendCoins(value);
	}

	public bool TrySpentCurrency(int value)
	{
		return GameController.Instance.TrySpendCoins(value);
	}

	public void SetActiveCurrency(bool status)
	{
	}

	public bool IsAvailable()
	{
		return true;
	}
}
