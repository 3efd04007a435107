/*
 * The part of a building's skin that the player taps (its collider): a tap goes to the building that
 * the skin shows, when the part handles taps. Its arrow icon (a tutorial's pointer) hangs from its
 * attach point.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(BoxCollider))]
public class BuildingInteract : MonoBehaviour, IPointerClickHandler
{
	public bool handlePressEvent = true;

	public Transform arrowIconAttachPoint;

	public BuildingGameObject targetBuilding;

	public void OnPointerClick(PointerEventData eventData)
	{
		if (!handlePressEvent || targetBuilding == null)
		{
			return;
		}
		Building building = targetBuilding.Parent;
		if (building != null)
		{
			building.OnBuildingClick();
		}
	}
}
