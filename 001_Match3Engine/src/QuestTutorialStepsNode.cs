/*
 * A tutorial node for a quest. It takes an optional journal step, which is left out when the quest
 * starts automatically, then a start step, then _stagesCount further steps for the quest's
 * actions. GetStepForAction loads the quest's stage asset from the "settings" bundle and adds up
 * the step counts of the actions before the given one to find that action's step.
 */
using System.Collections.Generic;
using Assets.Scripts.Quests;
using UnityEngine;

public class QuestTutorialStepsNode : TutorialStepsNode
{
    [SerializeField] private string _questId;
    [SerializeField, DisplayWithoutEdit] private int _stagesCount;
    [SerializeField, DisplayWithoutEdit] private string _actions;
    [SerializeField] private bool _autoStartQuest;

    public string QuestId { get { return _questId; } }

    public override int GetStepsCount(bool auto)
    {
        // For example, a quest that is not auto-started and has 3 stages takes 2 + 3 = 5 steps.
        int count = _autoStartQuest ? 1 : 2;
        count += _stagesCount;
        return count;
    }

    public override IEnumerable<string> GetDebugStrings()
    {
        if (!_autoStartQuest)
        {
            yield return string.Format("Open Journal {0}", _questId);
        }

        yield return string.Format("Start Quest {0}", _questId);
    }        

    public int GetStepForJournal()
    {
        if (_autoStartQuest)
        {
            Debug.LogError("Step Journal is absent for this quest! " + _questId);
            return -1;
        }
        return MinStep;
    }

    public int GetStepForStart()
    {
        int index = MinStep;
        // The start step follows the journal step when there is one.
        index += _autoStartQuest ? 0 : 1;
        return index;
    }

    public int GetStepForAction(ScActionBase action, int internalStep)
    {
        Quest quest = action.ParentQuest;

        var node = 
            MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<StageNode>("settings", quest.ActionsOnFinish, true);

        int allPrevSteps = 0;
        // Stages and their actions are walked in order, and only earlier actions add to
        // allPrevSteps.
        for (int i = 0; i < node.stages.Count; i++)
        {
            for (int j = 0; j < node.stages[i].actions.Count; j++)
            {
                var currentAction = node.stages[i].actions[j] as ScActionBase;
                if (currentAction == action)
                {
                    // For example, with MinStep 10 and no auto start, the start step is 11. With
                    // earlier actions totalling 2 steps and internalStep 0, the result is 11 + 2 +
                    // 1 + 0 = 14.
                    int value = GetStepForStart() + allPrevSteps + 1 + internalStep;
                    // A value beyond the node's assigned range is rejected with -1.
                    if (value > MaxStep)
                    {
                        Debug.LogError("Current Step Value is bigger than Max Step Value! " + QuestId + " " + action.name);
                        return -1;
                    }
                    return value;
                }
                // Entries that are not ScActionBase add no steps.
                if (currentAction != null)
                {
                    allPrevSteps += currentAction.GetStepsCount();
                }
            }
        }

        Debug.LogError("QuestTutorialStepsNode::GetStepForAction(action,int) Action has not been found! " + QuestId + " " + action.name);

        return -1;
    }
}
