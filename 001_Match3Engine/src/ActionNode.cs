using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ActionNode : ScriptableObject
{
	/// <summary>
	/// Priority for showing this action.
	/// </summary>
	public ActionPriority priority;
	
	/// <summary>
	/// Name of the stage.
	/// </summary>
	public string stageName = "stage";
	
	/// <summary>
	/// Weight of the stage.
	/// </summary>
	public int weight = 1;

    /// <summary>
    /// Whether this node is active.
    /// </summary>
    public bool isActive = true;

    [HideInInspector]
    public List<ScBase> actions = new List<ScBase>();
}
