/*
 * Collection values start at 1, so the default zero names no member.
 */
namespace GooglePlayGames.BasicApi {
    public enum LeaderboardCollection {
        Public = 1,
        Social = 2,
    }
}
