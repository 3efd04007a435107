/*
 * The settings asset holds a list of logic sets and returns the first one of a requested type.
 * TransporterLogicSet reports whether any active mini logic is one it must wait for.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Match3Engine
{
    public class MiniLogicSet : ScriptableObject { }

    [CreateAssetMenu(fileName = "MiniLogicSettings", menuName = "Match3/MiniLogicSettings")]
    public class MiniLogicSettings : ScriptableObject
    {
        [SerializeField] List<MiniLogicSet> sets;

        public T GetMiniLogicSet<T>() where T : MiniLogicSet
        {
            // Returns the first set of type T, or null when none matches.
            return sets.Find(x => x is T) as T;
        }
    }

    [CreateAssetMenu(fileName = "TransporterLogicSet", menuName = "Match3/MiniLogicSet/TransporterLogicSet")]
    public class TransporterLogicSet : MiniLogicSet
    {
        [DropdownListAttribute(typeof(LevelMiniLogic))]
        public string[] needWaitMiniLogicsList;

        public bool NeedIWaitToWork()
        {
            var list = MiniLogicAssistant.Instance.GetMiniLogics();

            foreach (var ml in list)
            {
                for (int i = 0; i < needWaitMiniLogicsList.Length; i++)
                {
                    // Matching uses the short type name only, without the namespace.
                    if (needWaitMiniLogicsList[i].Equals(ml.GetType().Name))
                        return true;
                }
            }

            return false;
        }
    }
}
