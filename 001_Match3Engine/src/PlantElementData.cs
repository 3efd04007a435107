/*
 * Asset defining one garden plant: its id, sprite and element names, the quest started on
 * purchase, how many waterings it needs, the pour count at which growth advances, the time between
 * waterings, and its reward.
 */
using UnityEngine;

[CreateAssetMenu(fileName = nameof(PlantElementData), menuName = "Scriptable Objects/" + "MyGarden" + "/" + nameof(PlantElementData))]
public class PlantElementData : ScriptableObject
{
	public string id;

	public string spriteName;

	public string elementName;

	[Tooltip("Quest Id - quest that will be activated when player buy this element")]
	public string questToStartId;

	public int pourCount;

	public int pourStep;

	public int timeBetweenWatering;

	public int reward;
}
