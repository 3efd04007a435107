/*
 * GameController's town parts: the garden's buildings (Locations) and waypoints (WayPoints), made at
 * the start, and its animated objects found by name. Each time the garden loads, its buildings take
 * back what the saves keep of them, the owned pets come back, the quest system takes the garden's
 * quest book (the meta scene's settings) and the quests that wait on nothing run, in the garden's
 * queue, the story moving on to its next day once the day's quests are done; the passers start
 * walking (the scene's passer database), and so do its animals.
 */
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Meta;
using Assets.Scripts.Quests;

public partial class GameController
{
	public LocationsController Locations { get; private set; }

	public WaypointsController WayPoints { get; private set; }

	partial void CreateTownParts()
	{
		Locations = new LocationsController();
		WayPoints = new WaypointsController();
	}

	/// <summary>
	/// The animated objects of the loaded scene that bear the name.
	/// </summary>
	public List<AnimationObject> GetAnimationObjectByName(string objectName)
	{
		List<AnimationObject> objects = new List<AnimationObject>();
		foreach (AnimationObject animationObject in FindObjectsOfType<AnimationObject>())
		{
			if (animationObject.objectName == objectName)
			{
				objects.Add(animationObject);
			}
		}
		return objects;
	}

	partial void OnTownGardenLoaded()
	{
		Locations.ApplySaves(MonoSingleton<StorageController>.Instance.SavesData.LB);
		MyPets.CreateUnlockedPets();
		SceneSettingsSO settings = GameManager.SceneModule.CurrentSettings;
		if (settings == null)
		{
			return;
		}
		MonoSingleton<QuestSystem>.Instance.Initialize(settings);
		GardenSceneGameEventsQueue.Enqueue(new RunZeroQuestsGameEvent());
		MonoSingleton<PassersController>.Instance.Initialize();
		MonoSingleton<AnimalsController>.Instance.Initialize();
	}
}
