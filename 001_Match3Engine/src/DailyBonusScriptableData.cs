using Assets.Scripts.Cutscene;
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DailyBonusData", menuName = "Scriptable Objects/DailyBonus/DailyBonusData")]
public class DailyBonusData : ScriptableObject
{
    [Header("Data")]
    public List<DailyReward> Rewards;

    public List<DailyExtraReward> ExtraRewards;

    public List<DailyBonusAsset> Assets;

    public List<ExtraDailyBonusAsset> ExtraRewardAssets;

    public float RewardReceiveTime;
    public float ExtraDelay;

    public bool enableNotifications;
    public int notificationDeltaTime;

    public int maxDayCount = 25;
    public int minLevelToStart = 11;

    public DailyReward GetRewardByDay(int dayID)
    {
        var reward = Rewards.Find(x => x.dayId == dayID);
        return reward;
    }

    public DailyBonusAsset GetRewarAsset(RewardType type)
    {
        var reward = Assets.Find(x => x.Type == type);
        return reward;
    }

    public ExtraDailyBonusAsset GetExtraRewarAsset(int id)
    {
        var reward = ExtraRewardAssets.Find(x => x.Id == id);
        return reward;
    }

    public DailyReward GetExtraReward(int id)
    {
        var extra = ExtraRewards.Find(x => x.extraRewardId == id);
        return extra;
    }
}

/// <summary>
/// DailyBonusElement - container for data from scene and from server
/// </summary>
public class DailyBonusElement
{
    /// <summary>
    /// Day number
    /// </summary>
    public int dayId;

    /// <summary>
    /// Reward getted, or not, after player pressed 'Get reward' button
    /// </summary>
    public bool rewardReceived;

    public int extraRewardId;
}

[Serializable]
public class DailyReward
{
    /// <summary>
    /// Day number
    /// </summary>
    public int dayId;

    /// <summary>
    /// Rewards list for this day
    /// </summary>
    public List<RewardData> rewards;

    public string specialNotificationKey;
}

[Serializable]
public class DailyExtraReward : DailyReward
{
    public int extraRewardId;
}
