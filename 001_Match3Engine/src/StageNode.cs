/*
 * Asset holding an ordered list of action nodes, hidden from the inspector's default drawing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "StageNode", menuName = "Scriptable Objects/CharacterActions/StageNode")]
public class StageNode : ScriptableObject
{
	[HideInInspector]	public List<ActionNode> stages = new List<ActionNode>();
}
