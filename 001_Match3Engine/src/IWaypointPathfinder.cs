/*
 * Pathfinder over waypoint nodes: initialization, lock refresh, its search method, node
 * enumeration and lookup by integer id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface IWaypointPathfinder
{
    void Initialize();
    void UpdateLockers();
    WaypointMethod GetSearchMethod();
    IEnumerable<IWaypointNode> GetNodes();
    IWaypointNode GetById(int ID);
}
