/*
 * Daily bonus asset that adds an id and a calendar display object.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ExtraDailyBonusAsset", menuName = "Scriptable Objects/DailyBonus/ExtraDailyBonusAsset")]
public class ExtraDailyBonusAsset : DailyBonusAsset
{
    public int Id;
    public AssetBundleGameObject CalendarRewardObject;
}
