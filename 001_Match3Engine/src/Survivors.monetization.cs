/*
 * Holds the details of one ad event and names the resource its location targets.
 */
using UnityEngine;

public class AdParams
{
	public AdLocation location;

	public bool success;

	public BaseReward reward;

	public bool isDepositor;

	public int livesBalance;

	public int coinsBalance;

	public SourceParameters sourceParams;

	public int providerType;

	public string GetTargetString()
	{
		switch (location)
		{
		// Life-related locations map to lives; all others map to coins.
		case AdLocation.NoLives:
		case AdLocation.LostOneLife:
			return "lives";
		default:
			return "coins";
		}
	}
}
