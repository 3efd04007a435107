/*
 * A tutorial node for one match-3 level that always occupies two steps: level start at MinStep and
 * level completion at MaxStep.
 */
using UnityEngine;

public class Match3LevelTutorialStepsNode : TutorialStepsNode
{
    [SerializeField] private int _levelId;

    public int LevelId { get { return _levelId; } }

    public override int GetStepsCount(bool auto)
    {
        // The count is 2 whether or not auto is set.
        return 2;
    }


    public override System.Collections.Generic.IEnumerable<string> GetDebugStrings()
    {
        yield return string.Format("Level Start {0}", _levelId);
        yield return string.Format("Level Finish {0}", _levelId);
    }

    public int GetStepForLevelStart()
    {
        return MinStep;
    }

    public int GetStepForLevelComplete()
    {
        return MaxStep;
    }
}
