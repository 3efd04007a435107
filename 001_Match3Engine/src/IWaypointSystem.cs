/*
 * Waypoint system that looks up points by string id, refreshes locks, runs path tasks per zone and
 * returns named positions.
 */
using UnityEngine;

public interface IWaypointSystem
{
    void Initialize();
    IWaypointNode GetPointById(string pointId);
    void UpdateLockers();
    void FindPath(string zone, PathFindingTask task);
    Vector3 GetNamedPoint(string zone, string positionName);
}
