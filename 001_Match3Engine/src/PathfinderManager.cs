/*
 * Keeps the scene's zone path-finders and sets the static Instance in Awake; ExecuteInEditMode
 * makes that happen in the editor too.
 */
using System;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class PathfinderManager : MonoBehaviour
{
	public static PathfinderManager Instance
	{
		get
		{
			return PathfinderManager.instance;
		}
		// The setter is empty, so assigning Instance does nothing.
		private set
		{
		}
	}

	public WaypointPathfinder ZonePathfinder(string zone)
	{
		// Returns the first path-finder whose Id equals the zone, or null if there is none.
		return this.waypointPathfinders.FirstOrDefault((WaypointPathfinder x) => x.Id.Equals(zone));
	}

	public void OnApplyPrefab()
	{
		for (int i = 0; i < this.waypointPathfinders.Length; i++)
		{
			WaypointPathfinder waypointPathfinder = this.waypointPathfinders[i];
			if (waypointPathfinder.scriptableVersion != null)
			{
				// Hands each path-finder that has a scriptableVersion to that version's Fill.
				waypointPathfinder.scriptableVersion.Fill(waypointPathfinder);
			}
		}
	}

	private void Awake()
	{
		PathfinderManager.instance = this;
		foreach (WaypointPathfinder waypointPathfinder in this.waypointPathfinders)
		{
			// Turns on every path-finder when the manager wakes.
			waypointPathfinder.gameObject.SetActive(true);
		}
	}

	public void UpdateLockers()
	{
		for (int i = 0; i < this.waypointPathfinders.Length; i++)
		{
			this.waypointPathfinders[i].UpdateLockers();
		}
	}

	private static PathfinderManager instance;

	public WaypointPathfinder[] waypointPathfinders;

	public bool isDrawPointSelected = true;
}
