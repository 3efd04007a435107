/*
 * A plain, mutable IPathPoint that holds a position and a waypoint type.
 */
using UnityEngine;

public class PathPoint : IPathPoint
{
	public Vector3 Position { get; set; }

	public WaypointType WaypointType { get; set; }
}
