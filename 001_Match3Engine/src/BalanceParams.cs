/*
 * Copies a player's currency and booster counts out of SavesData into two lists so they can be
 * read back by position.
 */
using System;
using System.Collections.Generic;

public class BalanceParams
{
	public List<int> CurrencyBalance = new List<int>();
	public List<int> BoosterBalance = new List<int>();

	public BalanceParams()
	{

	}

	public void FillParams(SavesData savesData)
	{
		// Order sets the getter indices: 0 is Progress.Coins, 1 is the Frendies resource (0 when
		// GR is null), and 2 is Progress.Stars.
		CurrencyBalance.Add(savesData.Progress.Coins);
		CurrencyBalance.Add(savesData.GR == null ? 0 : savesData.GR.GetResourceAmount(CrossCurrency.Frendies));
		CurrencyBalance.Add(savesData.Progress.Stars);

		// Adds one count per analytics booster id, in the same order as
		// AnalyticsConstants.boosterAnalyticsIds.
		for (int i = 0; i < AnalyticsConstants.boosterAnalyticsIds.Length; i++)
		{
			BoosterBalance.Add(savesData.GetBoosterCount(AnalyticsConstants.boosterAnalyticsIds[i]));
		}
	}

	/// <summary>
	/// The getters throw until FillParams has run, because both lists start empty.
	/// </summary>
	public int GetCoins()
	{
		return CurrencyBalance[0];
	}
	public int GetFriendies()
	{
		return CurrencyBalance[1];
	}
	public int GetKeys()
	{
		return CurrencyBalance[2];
	}
}
