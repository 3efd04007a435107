/*
 * Selects grid-based or waypoint-based pathfinding.
 */
using UnityEngine;

public enum PathfinderType
{
    GridBased,
    WaypointBased
}
