/*
 * A MonoBehaviour that holds only private prefab, plane and selected-waypoint references and has
 * no methods.
 */
using UnityEngine;

public class WaypointCreator : MonoBehaviour
{
	#region 字段

	private GameObject _waypointPrefab;
	private GameObject _plane;
    private Transform _selectedWaypoint;

	#endregion
}
