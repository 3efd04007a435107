/*
 * Base for icons pinned to a building: attaching stores the building and tracks its icon attach
 * point, and clicks go to the building.
 */
using UnityEngine;

public abstract class UIBuildingIconBase : UIMapAttachedElement
{
	protected Building _parent;

	public void AttachToBuilding(Building building)
	{
		_parent = building;
		SetTarget(building.Object.iconAttachPoint);
	}

	public void OnIconClick()
	{
		_parent.OnBuildingClick();
	}

	public abstract BuildingIconType GetIconType();
}
