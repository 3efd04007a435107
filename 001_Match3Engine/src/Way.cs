/*
 * Serializable path made of a start point and waypoints, each with a position and a pause time; by
 * default wayPoints is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct Way
{
    public Vector3 startPoint;
    public List<WayPoint> wayPoints;
}

[Serializable]
public struct WayPoint
{
    [DropProperty(DropPropertyAttribute.Type.Position)]
    public Vector3 wayPoint;
    public float pauseTime;
}
