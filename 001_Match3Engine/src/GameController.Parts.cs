/*
 * GameController's parts: the characters, special offers, the daily bonus and challenges, the
 * plantation, the calendar, the tournaments (idle, mock or real as the tournament settings say, and
 * whether the player may enter them), the push rewards, and the match-3 type getters (the
 * notifications stand in GameController.Notifications.cs). They are made at the start, hear of each scene
 * loaded, and the plantation is set up each time the garden loads.
 */
using Assets.Scripts.Core;
using UnityEngine;

public partial class GameController
{
	public CharactersController Characters { get; private set; }

	[SerializeField]
	private TypeManagerImpl _match3ManagerGetter;

	private PNController _pn;

	public SpecialOffersController SpecialOffers { get; private set; }

	public DailyBonusController DailyBonus { get; private set; }

	public DailyChallengeSystem DailyChallenges { get; private set; }

	public PlantationController Plantation { get; private set; }

	public CalendarController Calendar { get; private set; }

	public IMatch3TournamentController M3Tournaments { get; private set; }

	public ITypeManager Match3ManagerGetter
	{
		get { return _match3ManagerGetter; }
	}

	public IMatch3Manager CurrentMatch3Getter
	{
		get { return Match3ManagerGetter.GetCurrentMatch3Type(); }
	}

	partial void CreateParts()
	{
		Characters = new CharactersController();
		SpecialOffers = new SpecialOffersController();

		DailyBonus = new DailyBonusController();
		DailyChallenges = new DailyChallengeSystem();
		Plantation = new PlantationController();
		Calendar = new CalendarController();
		M3Tournaments = CreateTournaments();
		_pn = new PNController();
		_units.Add(DailyBonus);
		_units.Add(DailyChallenges);
		_units.Add(Plantation);
		_units.Add(Calendar);
		_units.Add(M3Tournaments);
		_units.Add(_pn);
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

	public void OnPNReceived()
	{
		_pn.ReadRewardTokens();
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
