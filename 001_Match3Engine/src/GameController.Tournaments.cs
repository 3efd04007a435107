/*
 * GameController's tournaments (M3Tournaments, made in GameController.TournamentsController.cs) and
 * whether the player may enter them.
 */
using Assets.Scripts.Core;

public partial class GameController
{
	public IMatch3TournamentController M3Tournaments { get; private set; }

	public bool IsTournamentEnabled()
	{
		return !ResourceManager.GetTournamentSettings().disableTournaments;
	}

	public bool IsUserReadyForTournaments()
	{
		return IsTournamentEnabled() && GetMatch3Level() >= ResourceManager.GetTournamentSettings().minM3LevelForTournaments;
	}
}
