/*
 * A point on a path: its world position plus its waypoint type.
 */
using UnityEngine;

public interface IPathPoint
{
    Vector3 Position { get; }
    WaypointType WaypointType { get; }
}
