/*
 * Reward tables stored as assets. Each M3TournamentReward covers the inclusive rank range from
 * minPosition to maxPosition, which M3Tournament.GetM3Reward matches against a player's position.
 */
using System;
using M3Tournaments;
using UnityEngine;

[CreateAssetMenu(fileName = "M3TournamentsRewards", menuName = "Scriptable Objects/M3 Tournaments Rewards")]
public class M3TournamentsRewards : ScriptableObject
{
    public M3TournamentReward[] rewards;
}

[Serializable]
public class M3TournamentReward
{
    public int minPosition;
    public int maxPosition;
    public string iconName;
    public RewardData[] rewards;
    public bool consolationAward;

    /// <summary>
    /// Looks up iconName in the commonresources bundle each time it is called.
    /// </summary>
    public Sprite GetIcon()
    {
        return MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Sprite>(
            assetBundle: "commonresources", asset: iconName);
    }
}
