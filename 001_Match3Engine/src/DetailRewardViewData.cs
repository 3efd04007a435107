/*
 * Links a reward view type to its view object, background image and rewards root.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct DetailRewardViewData
{
    public DetailRewardViewType type;

    public GameObject view;

    public Image bg;

    public RectTransform _rewardsRoot;
}
