/*
 * Links a reward type to its UI view and the point where its animation ends.
 */
using UnityEngine;

[System.Serializable]
public struct RewardAnimSupport
{
    public RewardType rewardType;
    public GameObject uiView;
    public RectTransform endAnimPoint;
}
