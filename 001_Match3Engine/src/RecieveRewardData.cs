/*
 * Options for receiving a reward: its source type, flags to skip saving and UI refresh, and a
 * source type id.
 */
using UnityEngine;

public struct RecieveRewardData
{
    public RewardSourceType type;
    public bool ignoreSave;
    public bool dontRefreshUI;
    public string sourceTypeId;
}
