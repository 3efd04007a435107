/*
 * Holds one level's end-of-level analytics values in public fields that callers fill in directly,
 * and adds helpers that read them. The booster helpers total counts from boostUsage, so that
 * dictionary must be assigned before they are called. GetBackOfficeTypeId resolves an id through
 * the analytics settings and reports failure to both the Unity log and the server. GetLevelType
 * turns match3Type into a one-based number.
 */
using System;
using System.Collections.Generic;
using Match3Engine;
using System.Linq;
using UnityEngine;
using static Match3Engine.CollectLevelLogic;

public class LevelEndAnalyticsData
{
    public int                            levelVersion;
    public DateTime                       levelDate;
    public bool                           isTutorial;
    public List<CollectingProgressData>   collectProgress;
    public int                            movesLeftTotal;
    public int                            durationSeconds;
    public int                            refillCount;
    public int                            coinsSpent;
    public int                            goldValue;
    public int                            coinsEarned;
    public Dictionary<BoosterType, int>   boostUsage;
    public bool                           newDepositor;
    public float                          gross;
    public bool                           isDepositor;
    public int                            movesTotal;
    public Match3Type                     match3Type;
    public string                         match3Key;
    public LevelCompletedType             completedType;
    public int?                           streakStep;
    public string                         abGroup;
    public int                            infinityLivesOnStart;
    public bool                           isInfinityBoosterUsed;
    public int                            noHeartsRecoveryTimeLeft;
    public bool                           isTimerSession;
    public int                            timeTotal;
    public int                            timeSpent;
    public int                            addTimeSpent;
    public int                            movesSpent;
    public int                            addMovesSpent;

    #region Public
    public int BoostUsageBeforeLevel()
    {
        // Only these four booster types are counted; keys not in the dictionary add nothing, so an
        // empty dictionary gives 0. For example, Hammer 2 and IcecreamBox 1 with Broom 5 gives 3.
        var sum = boostUsage.Where(x =>
            x.Key == BoosterType.DoubleIcecream ||
            x.Key == BoosterType.Hammer ||
            x.Key == BoosterType.TripleAndDouble ||
            x.Key == BoosterType.IcecreamBox)
            .Sum(x => x.Value);
        return sum;
    }

    public int BoostUsageOnLevel() 
    {
        // Counts only Broom and Swap, which BoostUsageBeforeLevel leaves out; an empty dictionary
        // gives 0.
        var sum = boostUsage.Where(x => x.Key == BoosterType.Broom || x.Key == BoosterType.Swap).Sum(x => x.Value);
        return sum;
    }

    public int BoostUsage(BoosterType boosterType)
    {
        // A booster that was never recorded yields 0 instead of the KeyNotFoundException a direct
        // indexer lookup would throw.
        return !boostUsage.ContainsKey(boosterType) ? 0 : boostUsage[boosterType];
    }
    #endregion


    public bool GetBackOfficeTypeId(out int value)
    {
        var resource = ResourceManager.GetAnalyticsSettings();
        
        // The lookup uses both the type and the key, but the error text names only the type. The
        // out value is whatever TryGetTypeId leaves in it, so callers should read it only when
        // true is returned.
        if (resource.TryGetTypeId(match3Type, match3Key, out value) == false ) 
        {
            string debugMessage = $"ANALYTICS TYPE ID HAS NOT BEEN FOUND {match3Type}";
            Debug.LogError(debugMessage);
            AppUtils.LogToUnityServer(debugMessage);
            return false;
        }

        return true;
    }

    public int GetLevelType() 
    { 
        // Adds one to the enum's integer value, so a member whose value is 0 is reported as 1 and
        // 2 as 3.
        return (int)match3Type + 1;
    }
}
