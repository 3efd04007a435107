/*
 * Time spans are numbered 1 to 3, so the default zero matches no member.
 */
namespace GooglePlayGames.BasicApi {
    public enum LeaderboardTimeSpan {
        Daily = 1,
        Weekly = 2,
        AllTime = 3,
    }
}
