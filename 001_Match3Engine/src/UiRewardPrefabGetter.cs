/*
 * Inspector-configured asset, created from the Offers asset menu, that maps reward types to UI
 * prefabs for pack elements.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "UiRewardPrefabGetter", menuName = "Offers/UiRewardPrefabGetter")]
public class UiRewardPrefabGetter : ScriptableObject, IUiRewardPrefabGetter
{
    [SerializeField] private RewardPrefab[] _prefabs;

    public UiReward GetUiPrefab(BaseReward reward)
    {
        RewardType type = reward.GetRewardType();
        // Linear scan where the first entry with a matching type wins; null means no prefab, and
        // UiPackElement skips such rewards.
        for (int i = 0; i < _prefabs.Length; i++)
        {
            if (_prefabs[i].type == type)
            {
                return _prefabs[i].prefab;
            }
        }

        return null;
    }

    [Serializable]
    private class RewardPrefab
    {
        public RewardType type;
        public UiReward prefab;
    }
}
