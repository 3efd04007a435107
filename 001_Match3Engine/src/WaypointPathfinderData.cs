/*
 * A path-finder's waypoint graph kept as an asset: the waypoints copied from the scene's nodes, with
 * the ids of their neighbors.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaypointPathfinderData : ScriptableObject
{
	public List<WaypointData> waypoints = new List<WaypointData>();

	/// <summary>
	/// Copies the path-finder's nodes.
	/// </summary>
	public void Fill(WaypointPathfinder pathfinder)
	{
		waypoints.Clear();
		foreach (WaypointNode node in pathfinder.GetComponentsInChildren<WaypointNode>(true))
		{
			WaypointData data = new WaypointData(node);
			data.neighbors_id = new List<int>();
			foreach (WaypointNode neighbor in node.neighbors)
			{
				if (neighbor != null)
				{
					data.neighbors_id.Add(neighbor.ID);
				}
			}
			waypoints.Add(data);
		}
	}
}
