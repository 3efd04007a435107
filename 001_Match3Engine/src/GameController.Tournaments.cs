/*
 * GameController's tournaments (M3Tournaments): idle, mock or real as the tournament settings say, made
 * at the start as one of its units and told of each scene loaded; and whether the player may enter them.
 */
using Assets.Scripts.Core;

public partial class GameController
{
	public IMatch3TournamentController M3Tournaments { get; private set; }

	partial void CreateTournamentsParts()
	{
		M3Tournaments = CreateTournaments();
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

	partial void OnTournamentsLevelChanged(string levelName)
	{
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

	public bool IsTournamentEnabled()
	{
		return !ResourceManager.GetTournamentSettings().disableTournaments;
	}

	public bool IsUserReadyForTournaments()
	{
		return IsTournamentEnabled() && GetMatch3Level() >= ResourceManager.GetTournamentSettings().minM3LevelForTournaments;
	}
}
