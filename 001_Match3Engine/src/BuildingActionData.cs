/*
 * Inspector-serializable building action: a name, a navigation transform and a look direction.
 */
using System;
using UnityEngine;

[Serializable]
public class BuildingActionData
{
	public string Name;
	public Transform NavigationPoint;
	public int DirectionToLook;
}
