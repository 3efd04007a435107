/*
 * The match-3 module as the rest of the game reaches it: the mechanic sets of its board elements,
 * found by name under Resources/Mechanics and kept once loaded.
 */
using System.Collections.Generic;
using Match3Engine;
using UnityEngine;

namespace GameManager
{
    public static class Match3Module
    {
        private static readonly Dictionary<string, MechanicSet> _mechanicSets = new Dictionary<string, MechanicSet>();

        public static MechanicSet GetMechanicSetByName(Match3Type type, string mechSetName)
        {
            MechanicSet set;
            if (!_mechanicSets.TryGetValue(mechSetName, out set) || set == null)
            {
                set = Resources.Load<MechanicSet>("Mechanics/" + mechSetName);
                if (set != null)
                {
                    set.name = mechSetName;
                    _mechanicSets[mechSetName] = set;
                }
            }
            return set;
        }
    }
}
