/*
 * The special events' icons on the garden's main window: one for each event's icon part, made from the
 * part's icon prefab under the placement of its anchor; UpdateIcons makes the missing ones and has each
 * show or hide and write its text and new mark as its part says.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISpecialEventPlacements : MonoBehaviour
{
	private readonly Dictionary<IconPart, UISpecialEventIcon> _icons = new Dictionary<IconPart, UISpecialEventIcon>();

	public void UpdateIcons()
	{
		foreach (IconPart part in MonoSingleton<GameController>.Instance.SpecialEvents.GetParts<IconPart>())
		{
			UISpecialEventIcon icon;
			if (!_icons.TryGetValue(part, out icon) || icon == null)
			{
				UISpecialEventIcon prefab = part.GetIconPrefab();
				if (prefab == null)
				{
					continue;
				}
				icon = Instantiate(prefab, PlacementOf(part.GetAnchor()));
				icon.Init(part);
				_icons[part] = icon;
			}
			icon.UpdateElement();
		}
	}

	private Transform PlacementOf(UISpecialEventIconAnchor anchor)
	{
		Transform placement = transform.Find(anchor.ToString());
		if (placement == null)
		{
			placement = new GameObject(anchor.ToString(), typeof(RectTransform)).transform;
			placement.SetParent(transform, false);
		}
		return placement;
	}
}
