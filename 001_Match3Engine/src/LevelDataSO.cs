/*
 * A ScriptableObject asset, made from the Match3/LevelDataSO asset menu with default name st001,
 * that holds one level's field data, FUE and DCS settings, balance values and reward list.
 */
using Match3Engine.DCS;
using System.Collections.Generic;
using M3Creator;
using UnityEngine;
using Match3Engine;
using Match3Engine.FUE;

[CreateAssetMenu(fileName = "st001", menuName = "Match3/LevelDataSO")]
public class LevelDataSO : ScriptableObject
{
    [Header("Field Data")]
    public Match3Level.FieldDataSO fieldData;

    [Header("FUE Data")]
    public FUEMechanic fueData;

    [Header("DCS Data")]
    public LevelDCSettings dcsData;

    /// <summary>
    /// The balance and complexity fields are tagged M3CreatorBalanceField, while the nested data
    /// blocks and the reward list are not.
    /// </summary>
    [Header("Level Balance")]
    [M3CreatorBalanceField]
    public int steps;

    [M3CreatorBalanceField]
    public int rewardCoinsCount;

    [M3CreatorBalanceField]
    public int rainbowCapacity;

    [M3CreatorBalanceField]
    public string levelDate;

    [Header("Complexity")]
    [M3CreatorBalanceField]
    public int complexity;
    [M3CreatorBalanceField]
    public int complexityReward;
    
    [Header("Rewards")]
    public List<RewardData> rewardData;
}
