/*
 * Daily bonus asset that maps a reward type to its bundled display object.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DailyBonusAsset", menuName = "Scriptable Objects/DailyBonus/DailyBonusAsset")]
public class DailyBonusAsset : ScriptableObject
{
    public RewardType Type;
    public AssetBundleGameObject Item;
}
