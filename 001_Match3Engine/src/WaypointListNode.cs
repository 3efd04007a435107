/*
 * An A* search node over a waypoint: its costs (G from the start, H the estimate to the goal, F their
 * sum), the node it was reached from, its waypoint group and its slot in AStar's heap. ID and Position
 * are the waypoint's own.
 */
using UnityEngine;

public class WaypointListNode
{
	public IWaypointNode wayPoint;
	public WaypointListNode parent;
	public float G;
	public float F;
	public float H;
	public string groupId;
	public int sortedIndex;

	public WaypointListNode(IWaypointNode wayPoint, WaypointListNode parent, float G, float F, float H)
	{
		this.wayPoint = wayPoint;
		this.parent = parent;
		this.G = G;
		this.F = F;
		this.H = H;
	}

	public int ID
	{
		get { return wayPoint.GetID(); }
	}

	public Vector3 Position
	{
		get { return wayPoint.Position; }
	}
}
