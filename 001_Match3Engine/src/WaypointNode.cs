/*
 * A waypoint of the garden's paths, placed in the scene: its id within its path-finder, its name
 * (by which cutscenes find it), its group (a path stays within one group), its type and the
 * waypoints it leads to. Its position is where it stands.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaypointNode : MonoBehaviour
{
	public int ID;

	public string nodeName;

	public List<WaypointNode> neighbors = new List<WaypointNode>();

	[SerializeField]
	private string _groupId;

	[SerializeField]
	private WaypointType _waypointType;

	public Vector3 position
	{
		get { return transform.position; }
	}

	public string GroupId
	{
		get { return _groupId; }
	}

	public WaypointType WaypointType
	{
		get { return _waypointType; }
	}
}
