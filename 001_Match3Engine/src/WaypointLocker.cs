/*
 * A condition put on a waypoint; while it is enabled the waypoint is locked and paths go round it.
 */
using UnityEngine;

public abstract class WaypointLocker : MonoBehaviour
{
	public abstract bool IsEnabled();
}
