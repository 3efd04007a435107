/*
 * Serializable reward entry: type, amount and an item id.
 */
using UnityEngine;

[System.Serializable]
public struct RewardData
{
    public RewardType type;
    public int amount;
    public string itemId;
}
