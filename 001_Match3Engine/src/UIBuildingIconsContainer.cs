/*
 * The icons over the garden's buildings, in the garden's main window: over a building under
 * construction its progress icon, over one that waits for the player's tap the tap icon (each icon
 * follows its building's state), and over each building with an interior the icon that opens it,
 * shown while the interior's conditions hold. A quest hides the interior icons while it runs and
 * brings them back when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIBuildingIconsContainer : MonoBehaviour
{
	public UIBuildingIconBuildingState BuildingStatePrefab;

	public UIBuildingIconWaitingForButtonState WaitingForButtonStatePrefab;

	public BuildingInteriorIcon InteriorIconPrefab;

	public Transform iconsRoot;

	public float InteriorIconsDelay = 1f;

	private readonly Dictionary<Building, UIBuildingIconBase> _icons = new Dictionary<Building, UIBuildingIconBase>();

	private readonly List<BuildingInteriorIcon> _interiorIcons = new List<BuildingInteriorIcon>();

	private Coroutine _updateInteriorIcons;

	private void Start()
	{
		CreateInteriorIcons();
	}

	private void Update()
	{
		if (!MonoSingleton<GameController>.HasInstance || !MonoSingleton<GameController>.Instance.IsLocationState)
		{
			return;
		}
		foreach (Building building in MonoSingleton<GameController>.Instance.Locations.GetBuildings())
		{
			UpdateBuildingIcon(building);
		}
	}

	public BuildingInteriorIcon GetInteriorIcon(string buildingId)
	{
		return _interiorIcons.Find(x => x.ParentBuilding != null && x.ParentBuilding.Name == buildingId);
	}

	public void ShowHideInteriorIcons(bool show)
	{
		foreach (BuildingInteriorIcon icon in _interiorIcons)
		{
			icon.CanShow = show;
			if (!show)
			{
				icon.SetActive(false);
			}
		}
	}

	/// <summary>
	/// After the delay each interior icon shows or hides as its interior's conditions say.
	/// </summary>
	public void UpdateInteriorIcons(float delay, bool showFUE)
	{
		if (_updateInteriorIcons != null)
		{
			StopCoroutine(_updateInteriorIcons);
		}
		_updateInteriorIcons = StartCoroutine(UpdateInteriorIconsAfter(delay, showFUE));
	}

	private IEnumerator UpdateInteriorIconsAfter(float delay, bool showFUE)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		foreach (BuildingInteriorIcon icon in _interiorIcons)
		{
			icon.UpdateStatus(showFUE);
		}
		_updateInteriorIcons = null;
	}

	private void CreateInteriorIcons()
	{
		if (InteriorIconPrefab == null)
		{
			return;
		}
		foreach (BuildingContainer building in Object.FindObjectsOfType<BuildingContainer>())
		{
			if (building.IconAttachPoint == null || building.ConditionsData == null)
			{
				continue;
			}
			BuildingInteriorIcon icon = Object.Instantiate(InteriorIconPrefab.gameObject).GetComponent<BuildingInteriorIcon>();
			icon.transform.SetParent(iconsRoot, false);
			icon.Init(transform as RectTransform);
			icon.AttachToBuilding(building);
			icon.UpdateStatus();
			_interiorIcons.Add(icon);
		}
	}

	public void UpdateBuildingIcon(Building building)
	{
		UIBuildingIconBase prefab = GetIconPrefab(building.CurrentState);
		UIBuildingIconBase icon;
		_icons.TryGetValue(building, out icon);
		if (icon != null && prefab != null && icon.GetIconType() == prefab.GetIconType())
		{
			return;
		}
		if (icon != null)
		{
			_icons.Remove(building);
			Object.Destroy(icon.gameObject);
		}
		if (prefab == null)
		{
			return;
		}
		icon = Object.Instantiate(prefab.gameObject).GetComponent<UIBuildingIconBase>();
		icon.transform.SetParent(iconsRoot, false);
		icon.parentRectTransform = transform as RectTransform;
		icon.AttachToBuilding(building);
		_icons[building] = icon;
	}

	private UIBuildingIconBase GetIconPrefab(Building.State state)
	{
		switch (state)
		{
			case Building.State.Building:
				return BuildingStatePrefab;
			case Building.State.WaitingForButton:
				return WaitingForButtonStatePrefab;
			default:
				return null;
		}
	}
}
