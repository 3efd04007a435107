/*
 * Scene object for one plantation. Once EnableUpdate(true) is called, it hands its plant to the
 * controller's UpdateTimer every frame; plants holds the individual plant visuals.
 */
using UnityEngine;

public class Plantation : BuildingGameObject
{
	public enum PlantationGrowingState
	{
		None,
		Start,
		Growing,
		Finishing
	}

	public string id;
	public Plant[] plants;
	public PlantationGrowingState GrowingState;
	public PlantElement plantElement;
	public Transform cameraAttach;
	public Transform fueLight;
	public Transform iconAnchor;
	public PlantationController plCont;

	private bool _canUpdatePlant;

	private void Update()
	{
		if(_canUpdatePlant)
		{
			plCont.UpdateTimer(plantElement);
		}
	}

	public void EnableUpdate(bool status)
	{
		_canUpdatePlant = status;
	}
}
