/*
 * Waypoint graph node: it can be locked, belongs to a group, has an integer id and exposes its
 * neighbors by index.
 */
using UnityEngine;

public interface IWaypointNode : IPathPoint
{
    bool IsLocked();
    string GetGroupId();
    int GetID();
    int GetNeighborsCount();
    IWaypointNode GetNeighbor(int index);

    void UpdateLock();
}
