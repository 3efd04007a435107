/*
 * Asset that holds a list of condition nodes, hidden from the default inspector.
 */
using Assets.Scripts.Cutscene;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "InteriorCondition", menuName = "Scriptable Objects/Buildings/InteriorCondition")]
public class InteriorCondition : ScriptableObject
{
    [HideInInspector]
    public List<ConditionNode> conditions;
}
