/// <summary>
/// Event arguments carrying the tournament type that a tournament event refers to.
/// </summary>
public class UIEventsTournamentArgs : UIEventsArgs
{
	public M3Tournaments.M3TournamentType	TournamentType
	{
		get;
		set;
	}
}
