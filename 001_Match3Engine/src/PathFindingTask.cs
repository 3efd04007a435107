/*
 * Path request: start and end positions, transitional positions, and a callback that receives the
 * found path points.
 */
using System.Collections.Generic;
using UnityEngine;

public struct PathFindingTask
{
    public Vector3 startPosition;
    public Vector3 endPosition;
    public System.Action<List<IPathPoint>> storeRef;
    public List<Vector3> transitionalPositions;
}
