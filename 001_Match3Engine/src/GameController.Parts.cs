/*
 * GameController's parts: the daily challenges, the plantation, the
 * calendar and the tournaments (idle, mock or real as the tournament settings say, and whether the
 * player may enter them); the match-3 type getters are in GameController.Match3.cs, the notifications in
 * GameController.Notifications.cs, the characters in GameController.Characters.cs, the special offers in
 * GameController.SpecialOffers.cs. They are made at the start, hear of each scene loaded, and the
 * plantation is set up each time the garden loads.
 */
using Assets.Scripts.Core;
using UnityEngine;

public partial class GameController
{
	public DailyChallengeSystem DailyChallenges { get; private set; }

	public PlantationController Plantation { get; private set; }

	public CalendarController Calendar { get; private set; }

	public IMatch3TournamentController M3Tournaments { get; private set; }

	partial void CreateParts()
	{
		DailyChallenges = new DailyChallengeSystem();
		Plantation = new PlantationController();
		Calendar = new CalendarController();
		M3Tournaments = CreateTournaments();
		_units.Add(DailyChallenges);
		_units.Add(Plantation);
		_units.Add(Calendar);
		_units.Add(M3Tournaments);
	}

	private static IMatch3TournamentController CreateTournaments()
	{
		TournamentSettings settings = ResourceManager.GetTournamentSettings();
		if (settings.disableTournaments)
		{
			return new IdleM3TournamentController();
		}
		if (settings.useFakeTournamentServer)
		{
			return new MockMatch3TournamentController();
		}
		return new Match3TournamentsController();
	}

	partial void OnPartsLevelChanged(string levelName)
	{
		DailyBonus.OnLevelChanged(levelName);
		DailyChallenges.OnLevelChanged(levelName);
		Plantation.OnLevelChanged(levelName);
		Match3TournamentsController tournaments = M3Tournaments as Match3TournamentsController;
		if (tournaments != null)
		{
			tournaments.OnLevelChanged(levelName);
		}
		MockMatch3TournamentController mockTournaments = M3Tournaments as MockMatch3TournamentController;
		if (mockTournaments != null)
		{
			mockTournaments.OnLevelChanged(levelName);
		}
	}

	partial void OnGardenLoaded()
	{
		Plantation.Init();
	}

	public bool IsTournamentEnabled()
	{
		return !ResourceManager.GetTournamentSettings().disableTournaments;
	}

	public bool IsUserReadyForTournaments()
	{
		return IsTournamentEnabled() && GetMatch3Level() >= ResourceManager.GetTournamentSettings().minM3LevelForTournaments;
	}
}
