/*
 * The garden's buildings, found by name among the buildings of the scene that is loaded; a building
 * moved on to a step of its progress by name. As the garden loads, the buildings take back what the
 * saves keep of them (the location block: the buildings by state, each with its skin and owned
 * skins); once that is done (IsApplied) each lasting change of a building is saved, the saved
 * buildings that the scene does not hold staying as they are. A location's shadow is shown or hidden.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using UnityEngine;

public class LocationsController
{
	private readonly Dictionary<string, Building> _buildings = new Dictionary<string, Building>();

	private readonly Dictionary<string, GameObject> _shadows = new Dictionary<string, GameObject>();

	public bool IsApplied { get; private set; }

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

	public void ApplySaves(LocationBlock block)
	{
		IsApplied = false;
		FindBuildings();
		foreach (LocationSubBlock subBlock in block.SubBlocks)
		{
			if (subBlock == null || subBlock.Buildings == null)
			{
				continue;
			}
			foreach (LocationSaveItem2 item in subBlock.Buildings)
			{
				Building building = _buildings.Values.FirstOrDefault(x => x != null && x.SaveId == item.SaveId);
				if (building != null)
				{
					building.ApplySave(subBlock.State, item.CurrentSkin, item.BoughtSkins);
				}
			}
		}
		IsApplied = true;
	}

	public void SaveBuildings()
	{
		if (!IsApplied)
		{
			return;
		}
		LocationBlock block = MonoSingleton<StorageController>.Instance.SavesData.LB;
		Dictionary<int, KeyValuePair<Building.State, LocationSaveItem2>> items = new Dictionary<int, KeyValuePair<Building.State, LocationSaveItem2>>();
		foreach (LocationSubBlock subBlock in block.SubBlocks)
		{
			if (subBlock == null || subBlock.Buildings == null)
			{
				continue;
			}
			foreach (LocationSaveItem2 item in subBlock.Buildings)
			{
				items[item.SaveId] = new KeyValuePair<Building.State, LocationSaveItem2>(subBlock.State, item);
			}
		}
		foreach (Building building in GetBuildings())
		{
			if (building == null)
			{
				continue;
			}
			LocationSaveItem2 item = new LocationSaveItem2
			{
				SaveId = building.SaveId,
				CurrentSkin = building.GetSkinIndex(),
				BoughtSkins = building.GetBoughtSkins()
			};
			items[building.SaveId] = new KeyValuePair<Building.State, LocationSaveItem2>(building.CurrentState, item);
		}
		block.SubBlocks.Clear();
		foreach (IGrouping<Building.State, KeyValuePair<Building.State, LocationSaveItem2>> group in items.Values.GroupBy(x => x.Key))
		{
			block.SubBlocks.Add(new LocationSubBlock
			{
				State = group.Key,
				Buildings = group.Select(x => x.Value).OrderBy(x => x.SaveId).ToList()
			});
		}
		MonoSingleton<StorageController>.Instance.SaveAll();
	}

	/// <summary>
	/// A location's shadow, the scene's object of that name (found once, so it is found again when
	/// hidden), is shown (side) or hidden, as the story's LocationShadowAction asks.
	/// </summary>
	public void ChangeLocationShadow(string locationName, bool side)
	{
		GameObject shadow;
		if (!_shadows.TryGetValue(locationName, out shadow) || shadow == null)
		{
			shadow = GameObject.Find(locationName);
			_shadows[locationName] = shadow;
		}
		if (shadow != null)
		{
			shadow.SetActive(side);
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
