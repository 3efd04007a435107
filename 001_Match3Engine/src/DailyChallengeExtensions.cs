/*
 * Turns a challenge type string from server data into a DailyChallengeType, ignoring letter case.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DailyChallengeExtensions
{
	private static Dictionary<string, DailyChallengeType> _currencyTypes = new Dictionary<string, DailyChallengeType>
	{
		{
			"unknown",
			DailyChallengeType.Unknown
		},
		{
			"normal",
			DailyChallengeType.Normal
		},
		{
			"holiday",
			DailyChallengeType.Holiday
		}
	};

	public static DailyChallengeType GetCurrencyType(string typeString)
	{
		// The input is lowercased first, so "Holiday" and "HOLIDAY" both map to Holiday; any other
		// string gives Unknown. The string must not be null.
		if (!_currencyTypes.TryGetValue(typeString.ToLower(), out var value))
		{
			value = DailyChallengeType.Unknown;
		}
		return value;
	}
}
