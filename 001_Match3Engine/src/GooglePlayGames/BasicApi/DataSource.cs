/*
 * Read source choice, where ReadCacheOrNetwork is zero and therefore the default.
 */
namespace GooglePlayGames.BasicApi {
    public enum DataSource {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1,
    }
}
