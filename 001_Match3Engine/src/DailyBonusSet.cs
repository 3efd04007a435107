/*
 * Scriptable asset listing daily bonus entries, each pairing a day id with its rewards and a
 * special notification key.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DailyBonusSet", menuName = "Scriptable Objects/DailyBonus/DailyBonusSet")]
public class DailyBonusSet : ScriptableObject
{
	[System.Serializable]
	public struct DailyReward
	{
		public int dayId;
		public List<RewardData> rewards;
		public string specialNotificationKey;
	}

	public List<DailyReward> bonus;
}
