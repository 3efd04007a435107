/*
 * GameController's parts: the daily challenges and the plantation; the calendar is in
 * GameController.Calendar.cs, the tournaments in GameController.Tournaments.cs, the match-3 type getters
 * in GameController.Match3.cs, the notifications in GameController.Notifications.cs, the characters in
 * GameController.Characters.cs, the special offers in GameController.SpecialOffers.cs. They are made at the start, hear of each scene loaded, and the
 * plantation is set up each time the garden loads.
 */
using Assets.Scripts.Core;
using UnityEngine;

public partial class GameController
{
	public DailyChallengeSystem DailyChallenges { get; private set; }

	public PlantationController Plantation { get; private set; }

	partial void CreateParts()
	{
		DailyChallenges = new DailyChallengeSystem();
		Plantation = new PlantationController();
		_units.Add(DailyChallenges);
		_units.Add(Plantation);
	}

	partial void OnPartsLevelChanged(string levelName)
	{
		DailyChallenges.OnLevelChanged(levelName);
		Plantation.OnLevelChanged(levelName);
	}

	partial void OnGardenLoaded()
	{
		Plantation.Init();
	}
}
