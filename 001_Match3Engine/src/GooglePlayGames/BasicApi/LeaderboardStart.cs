/*
 * Start values begin at 1, so the default zero matches no member.
 */
namespace GooglePlayGames.BasicApi {
    public enum LeaderboardStart {
        TopScores = 1,
        PlayerCentered = 2,
    }
}
