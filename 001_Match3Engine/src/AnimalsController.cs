/*
 * Sends the scene's animals (SceneSettingsSO.animals) out on their ways when the animals' system is on
 * (GameSettings.activateAnimalsSystem). Each animal stands under an empty object named after its kind, as the
 * spawner shows it: a bird flies (BirdMovement, BirdMovementAI), the others walk (WaypointsMovementAI) from the
 * way's start point over its waypoints. An animal at the end of its way removes itself (OnRemoveAnimalFromScene)
 * and is sent out again after its delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimalsController : MonoSingleton<AnimalsController>
{
	private readonly List<AnimalData> _animals = new List<AnimalData>();

	public void Initialize()
	{
		StopAllCoroutines();
		_animals.Clear();
		List<AnimalData> animals = GameManager.SceneModule.CurrentSettings.animals;
		if (!ResourceManager.GetGameSettings().activateAnimalsSystem || animals == null)
		{
			return;
		}
		_animals.AddRange(animals);
		foreach (AnimalData data in _animals)
		{
			SpawnWithDelay(data);
		}
	}

	public void OnRemoveAnimalFromScene(BaseAnimalAI animal)
	{
		if (animal.currentData != null && _animals.Contains(animal.currentData))
		{
			SpawnWithDelay(animal.currentData);
		}
	}

	private void SpawnWithDelay(AnimalData data)
	{
		StartCoroutine(SpawnAfter(data, data.delay.GetRandom()));
	}

	private IEnumerator SpawnAfter(AnimalData data, float delay)
	{
		yield return new WaitForSeconds(delay);
		Spawn(data);
	}

	private void Spawn(AnimalData data)
	{
		GameObject spawner = new GameObject(data.animalType.ToString());
		GameObject animalObject = new GameObject(data.animalName);
		animalObject.transform.SetParent(spawner.transform, false);
		animalObject.transform.position = data.way.startPoint;
		animalObject.AddComponent<Animator>();
		List<WayPoint> wayPoints = data.way.wayPoints ?? new List<WayPoint>();
		BaseAnimalAI animal;
		if (data.animalType == AnimalType.Bird)
		{
			BirdMovement movement = animalObject.AddComponent<BirdMovement>();
			movement.speed = data.speed;
			movement.wayPoints = new List<WayPoint>(wayPoints);
			BirdMovementAI bird = animalObject.AddComponent<BirdMovementAI>();
			// Each movement type is in the list as many times as its weight.
			foreach (MovementSet set in data.movementSets)
			{
				for (int i = 0; i < set.weight; i++)
				{
					bird.BehaviourMotion.Add((float)set.type);
				}
			}
			animal = bird;
		}
		else
		{
			WaypointsMovementAI walker = animalObject.AddComponent<WaypointsMovementAI>();
			walker.speed = data.speed;
			walker.SetCurrentSpeed();
			walker.SetWaypointsToMove(wayPoints);
			animal = walker;
		}
		animal.animalName = data.animalName;
		animal.animalType = data.animalType;
		animal.currentData = data;
		animal.isAIRunning = true;
	}
}
