/*
 * A base for tutorial nodes that occupy an inclusive, contiguous range of step numbers from
 * MinStep to MaxStep. TutorialStepsSequence assigns that range from each node's GetStepsCount.
 */
using System.Collections.Generic;
using Assets.Scripts.Cutscene;
using UnityEngine;
using UnityEngine.Serialization;

public abstract class TutorialStepsNode : Assets.Scripts.Cutscene.Node
{
    [DisplayWithoutEdit] public int MinStep;
    [DisplayWithoutEdit] public int MaxStep;

    public abstract int GetStepsCount(bool auto);

    public abstract IEnumerable<string> GetDebugStrings();
}
