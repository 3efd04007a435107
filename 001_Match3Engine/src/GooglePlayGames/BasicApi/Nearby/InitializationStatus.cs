/*
 * Initialization outcomes, where Success is zero and so the default value.
 */
namespace GooglePlayGames.BasicApi.Nearby {
    public enum InitializationStatus {
        Success,
        VersionUpdateRequired,
        InternalError,
    }
}
