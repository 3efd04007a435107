/*
 * A cutscene node that holds a tutorial item's mechanics and the level conditions that select it.
 */
using System.Collections.Generic;
using Assets.Scripts.Cutscene;

namespace Match3Engine.FUE
{
    public class FUEItem : Assets.Scripts.Cutscene.Node
    {
        public string key;
        public List<FUEMechanic> mechanic = new List<FUEMechanic>();
        public List<LevelCondition> conditions = new List<LevelCondition>();

        public FUEMechanic GetFirstMechanic()
        {
            // Precondition: mechanic holds at least one entry; an empty list throws
            // ArgumentOutOfRangeException.
            return mechanic[0];
        }
    }
}
