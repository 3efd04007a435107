/*
 * Asset holding the list of garden plant definitions, created from the Unity asset menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = nameof(MyGardenPlantsData), menuName = "Scriptable Objects/" + "MyGarden" + "/" + "PlantsData")]
public class MyGardenPlantsData : ScriptableObject
{
	public List<PlantElementData> plants;
}
