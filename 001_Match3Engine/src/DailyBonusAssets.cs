/*
 * Daily bonus asset that holds a list of reward-type display assets.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DailyBonusAssets", menuName = "Scriptable Objects/DailyBonus/DailyBonusAssets")]
public class DailyBonusAssets : ScriptableObject
{
    public List<DailyBonusAsset> Assets;
}
