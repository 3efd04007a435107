/*
 * Serializable push reward payload: a key and its rewards in the old format.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct PNRewardDTO
{
    public string key;
    public List<RewardDataOldFormat> rewards;
}
