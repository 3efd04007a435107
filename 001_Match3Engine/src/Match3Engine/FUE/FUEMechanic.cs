/*
 * A ScriptableObject asset for one tutorial mechanic. It holds a key, an analytics step, a
 * play-always flag, tournament steps and an ordered action list that is hidden from the default
 * inspector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine.FUE
{
    [CreateAssetMenu(menuName = "FUE/Create mechanic")]
    public class FUEMechanic : ScriptableObject
    {
        public string key;

        public int analyticsStep;
        public bool playAlways;
        public int[] tournamentSteps;

        [HideInInspector] public List<FUEAction> actions = new List<FUEAction>();
    }
}
