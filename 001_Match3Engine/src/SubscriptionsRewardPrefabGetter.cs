/*
 * Maps subscription reward types to UI reward prefabs stored in asset bundles.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "SubscriptionsRewardPrefabGetter", menuName = "UI/SubscriptionsRewardPrefabGetter")]
public class SubscriptionsRewardPrefabGetter : ScriptableObject
{
    [SerializeField] private SubscriptionsBundleRewardPrefab[] _prefabs;

    public UiReward GetUiPrefab(SubscriptionRewardType rewardType)
    {
        // Scans linearly and returns the loaded prefab of the first matching entry. Later
        // duplicates are ignored, and an unknown type returns null.
        for (var i = 0; i < _prefabs.Length; i++)
        {
            if (_prefabs[i].type == rewardType)
            {
                return _prefabs[i].prefab.GetSource();
            }
        }

        return null;

    }
    
    [Serializable]
    class SubscriptionsBundleRewardPrefab
    {
        public SubscriptionRewardType type;
        public AssetBundleUIReward prefab;
    }
}
