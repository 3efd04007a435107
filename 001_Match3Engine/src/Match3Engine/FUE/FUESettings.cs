/*
 * An asset that holds a tutorial off-switch and the list of tutorial items, and selects one item
 * by level, type and key.
 */
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;

namespace Match3Engine.FUE
{
    [CreateAssetMenu(menuName = "FUE/FUESettings")]
    public class FUESettings : ScriptableObject
    {
        public bool disableFUE;
        [HideInInspector] public List<FUEItem> settings = new List<FUEItem>();

        public FUEItem GetFUE(int level, Match3Type match3Type, string match3Key)
        {
            // Returns the first item that has any condition matching level, type and key exactly,
            // or null if none match. The key comparison is ordinal and case-sensitive.
            return settings.Find(x =>
                x.conditions.Find(y => y.match3Level == level && y.match3Type == match3Type && y.match3TypeKey == match3Key) !=
                null);
        }
    }
}
