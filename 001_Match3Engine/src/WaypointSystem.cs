/*
 * The garden's waypoints over all the zones' path-finders of the scene: points by name, locks, path
 * searches by zone.
 */
using UnityEngine;

public class WaypointSystem : IWaypointSystem
{
	public void Initialize()
	{
		foreach (WaypointPathfinder pathfinder in GetPathfinders())
		{
			pathfinder.Initialize();
		}
	}

	public IWaypointNode GetPointById(string pointId)
	{
		foreach (WaypointPathfinder pathfinder in GetPathfinders())
		{
			IWaypointNode point = pathfinder.GetByName(pointId);
			if (point != null)
			{
				return point;
			}
		}
		return null;
	}

	public void UpdateLockers()
	{
		foreach (WaypointPathfinder pathfinder in GetPathfinders())
		{
			pathfinder.UpdateLockers();
		}
	}

	public void FindPath(string zone, PathFindingTask task)
	{
		WaypointPathfinder pathfinder = GetPathfinder(zone);
		if (pathfinder == null)
		{
			if (task.storeRef != null)
			{
				task.storeRef(null);
			}
			return;
		}
		pathfinder.FindPath(task);
	}

	/// <summary>
	/// The position of the zone's point of that name; zero when there is none.
	/// </summary>
	public Vector3 GetNamedPoint(string zone, string positionName)
	{
		WaypointPathfinder pathfinder = GetPathfinder(zone);
		IWaypointNode point = pathfinder != null ? pathfinder.GetByName(positionName) : null;
		return point != null ? point.Position : Vector3.zero;
	}

	private static WaypointPathfinder[] GetPathfinders()
	{
		PathfinderManager manager = PathfinderManager.Instance;
		if (manager != null && manager.waypointPathfinders != null)
		{
			return manager.waypointPathfinders;
		}
		return Object.FindObjectsOfType<WaypointPathfinder>();
	}

	private static WaypointPathfinder GetPathfinder(string zone)
	{
		foreach (WaypointPathfinder pathfinder in GetPathfinders())
		{
			if (pathfinder != null && pathfinder.Id == zone)
			{
				return pathfinder;
			}
		}
		return null;
	}
}
