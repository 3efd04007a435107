/*
 * Holds level-start analytics values set by callers, with a helper that totals the booster counts
 * in boostUsage.
 */
using System.Collections.Generic;
using Match3Engine;
using System.Linq;
using UnityEngine;


public class LevelStartAnalyticsData
{
    public int levelVersion;
    public string challengeId;
    public int   challengeResets;
    public Dictionary<BoosterType, int> boostUsage;
    public Match3Type                     match3Type;

    // Public
    public int BoostUsageBeforeLevel()
    {
        // Sums the same four booster types as the level-end version, and gives 0 when none of them
        // is present.
        var sum = boostUsage.Where(x =>
            x.Key == BoosterType.DoubleIcecream ||
            x.Key == BoosterType.Hammer ||
            x.Key == BoosterType.TripleAndDouble ||
            x.Key == BoosterType.IcecreamBox)
            .Sum(x => x.Value);
        return sum;
    }

    public bool IsChallengeLevel()
    {
        // Returns false for every instance, whatever challengeId or challengeResets hold.
        return false;
    }
}
