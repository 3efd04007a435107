/*
 * Serialized older reward layout; ToNewFormat copies id, amount and itemId into a RewardData.
 */
using System;

[Serializable]
public struct RewardDataOldFormat
{
	public RewardType id;

	public int amount;

	public string itemId;

	public RewardData ToNewFormat()
	{
		RewardType type = id;
		int amount = this.amount;
		string itemId = this.itemId;
		return new RewardData
		{
			type = type,
			amount = amount,
			itemId = itemId
		};
	}
}
