/*
 * Combines a list of child conditions into one result using the chosen comparison mode, and
 * updates each child right before reading its state. Because it is itself a ConditionNode, it can
 * sit inside another such list. A context menu action logs the current result.
 */
using Assets.Scripts.Cutscene;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable Objects/ConditionsObject")]
public class ConditionsObject : ConditionNode 
{
    public enum Comparison 
    {        
        TrueForAll,
        TrueForAny,
        FalseForAll,
        FalseForAny
    }

    public Comparison comparison;

    [Expanded]
    public List<ConditionNode> conditions = new List<ConditionNode>();

    public override bool GetState()
    {
        // With an empty list, TrueForAll and FalseForAny give true, and TrueForAny and FalseForAll
        // give false; any value outside the enum returns false.
        switch(comparison) 
        {
            case Comparison.TrueForAll:
                return conditions.TrueForAll(StatePredicate);
            case Comparison.TrueForAny:
                return conditions.Exists(StatePredicate);
            case Comparison.FalseForAny:
                return !conditions.Exists(StatePredicate);
            case Comparison.FalseForAll:
                return !conditions.TrueForAll(StatePredicate);
        }
        return false;
    }

    [ContextMenu("Log Availability")]
    public void LogIsAvailable() 
    {
        Debug.Log(GetState());
    }

    /// <summary>
    /// Both list checks stop at the deciding child, so children after it are neither updated nor
    /// read in that call.
    /// </summary>
    private bool StatePredicate(ConditionNode condition) 
    {
        condition.Update();
        return condition.GetState();
    }
}
