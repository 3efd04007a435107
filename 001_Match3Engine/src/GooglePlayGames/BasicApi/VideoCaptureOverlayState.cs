/*
 * Overlay states use -1 for Unknown and 1 to 4 otherwise, so the default zero matches no member.
 */
namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// Represents the current state of the video capturing overlay.
    /// </summary>
    public enum VideoCaptureOverlayState {
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4,
    }
}
