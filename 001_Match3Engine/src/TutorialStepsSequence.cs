/*
 * A ScriptableObject holding an ordered list of tutorial step nodes. It numbers their steps in
 * sequence and finds nodes by type and predicate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "TutorStepsSequence", menuName = "Scriptable Objects/Tutor Steps Sequence")]
public class TutorialStepsSequence : ScriptableObject
{
    [SerializeField] private string _sequenceId;

    [HideInInspector]
    public List<TutorialStepsNode> nodes = new List<TutorialStepsNode>();

    public string Id { get { return _sequenceId; } }

    [ContextMenu("Recalculate Manual")]
    public void RecalculateStepsManual()
    {
        RecalculateSteps(false);
    }

    [ContextMenu("Recalculate Auto")]
    public void RecalculateStepsAuto()
    {
        RecalculateSteps(true);
    }

    public void RecalculateSteps(bool auto)
    {
        // Numbering starts at 1 and the ranges are contiguous. Counts 2 and 5 give the ranges 1–2
        // and 3–7, and a zero count gives MaxStep = MinStep - 1.
        int currentStep = 1;

        for (int i = 0; i < nodes.Count; i++)
        {
            int stepsCount = nodes[i].GetStepsCount(auto);
            nodes[i].MinStep = currentStep;
            nodes[i].MaxStep = currentStep + stepsCount - 1;
            currentStep += stepsCount;
        }
    }

    /// <summary>
    /// Returns the first node in list order that has type T and matches the predicate, or null if
    /// none does.
    /// </summary>
    public T GetNode<T>(Predicate<T> predicate) where T : TutorialStepsNode
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            var currentNode = nodes[i] as T;
            if (currentNode != null && predicate(currentNode))
            {
                return currentNode;
            }
        }
        return null;
    }
}
