/*
 * The garden's buildings, found by name among the buildings of the scene that is loaded; a building
 * moved on to a step of its progress by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LocationsController
{
	private readonly Dictionary<string, Building> _buildings = new Dictionary<string, Building>();

	public IEnumerable<Building> GetBuildings()
	{
		if (_buildings.Count == 0 || _buildings.Values.Any(x => x == null))
		{
			FindBuildings();
		}
		return _buildings.Values;
	}

	/// <summary>
	/// Null when the scene holds no building of that name.
	/// </summary>
	public Building GetBuildingByName(string buildingName)
	{
		if (string.IsNullOrEmpty(buildingName))
		{
			return null;
		}
		Building building;
		if (_buildings.TryGetValue(buildingName, out building) && building != null)
		{
			return building;
		}
		FindBuildings();
		return _buildings.TryGetValue(buildingName, out building) ? building : null;
	}

	public void ProgressBuilding(string buildingName, string skinName)
	{
		Building building = GetBuildingByName(buildingName);
		if (building != null)
		{
			building.StepProgress(skinName);
		}
	}

	private void FindBuildings()
	{
		_buildings.Clear();
		foreach (Building building in Object.FindObjectsOfType<Building>())
		{
			if (!string.IsNullOrEmpty(building.buildingName) && !_buildings.ContainsKey(building.buildingName))
			{
				_buildings.Add(building.buildingName, building);
			}
		}
	}
}
