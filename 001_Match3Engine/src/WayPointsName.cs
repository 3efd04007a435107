/*
 * Copies each child WaypointNode's GameObject name, inactive objects included, into its nodeName.
 */
using UnityEngine;

public class WayPointsName : MonoBehaviour
{

    [ContextMenu("RemanePoint")]
    void RemanePoint()
    {
        WaypointNode[] wayPoints = GetComponentsInChildren<WaypointNode>(true);
        for (int i = 0; i < wayPoints.Length; i++)
        {
            wayPoints[i].nodeName = wayPoints[i].gameObject.name;
        }
    }
}
