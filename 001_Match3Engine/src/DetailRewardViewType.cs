/*
 * Reward view layouts, default, bubble or vertical, selected by the type in DetailRewardViewData.
 */
using I2.Loc;
using UnityEngine;

public enum DetailRewardViewType
{
    DEFAULT,
    BUBBLE,
    VERTICAL,
}
