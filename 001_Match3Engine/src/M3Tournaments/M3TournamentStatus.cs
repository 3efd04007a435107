/*
 * Whether a match-3 tournament is still running or has ended. Saved as its number.
 */
namespace M3Tournaments
{
    public enum M3TournamentStatus
    {
        Active,
        End
    }
}
