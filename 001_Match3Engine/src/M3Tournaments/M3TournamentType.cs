/*
 * The periods a match-3 tournament runs for: a day, a week, a month. Saved as its number.
 */
namespace M3Tournaments
{
    public enum M3TournamentType
    {
        Day,
        Week,
        Month
    }
}
