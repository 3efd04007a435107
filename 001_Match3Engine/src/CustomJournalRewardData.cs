/*
 * Serializable journal reward: keys spent, plus separate coin and booster reward types.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

[Serializable]
public struct CustomJournalRewardData 
{
    public int keysSpent;
    public JournalRewardType coinsReward;
    public JournalRewardType boostersReward;
}
