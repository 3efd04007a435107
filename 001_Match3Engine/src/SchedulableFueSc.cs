/*
 * Asset holding two lists of condition nodes that decide whether a first-use flow should be
 * scheduled and whether it should be shown. Both checks walk their list in order, update each node
 * and then read its state. They stop at the first false state, and an empty list returns true.
 */
using System.Collections.Generic;
using Assets.Scripts.Cutscene;
using UnityEngine;

[CreateAssetMenu(fileName = "SchedulableFue", menuName = "Scriptable Objects/Fue/SchedulableFue")]
public class SchedulableFueSc : ScriptableObject
{
    [SerializeField]
    private string _name;
    [SerializeField]
    private bool _useQueue;
    [HideInInspector]
    public List<ConditionNode> scheduleConditions = new List<ConditionNode>();
    [HideInInspector]
    public List<ConditionNode> loadConditions = new List<ConditionNode>();

    public string Name { get { return _name; } }
    public bool UseQueue { get { return _useQueue; } }

    public bool ShouldScheduleFUE()
    {
        // Nodes after the first failing one are not updated on this call.
        for (int i = 0; i < scheduleConditions.Count; i++)
        {
            scheduleConditions[i].Update();
            if (!scheduleConditions[i].GetState())
            {
                return false;
            }
        }
        return true;
    }

    public bool ShouldShowFUE()
    {
        for (int i = 0; i < loadConditions.Count; i++)
        {
            loadConditions[i].Update();
            if (!loadConditions[i].GetState())
            {
                return false;
            }
        }
        return true;
    }
}
