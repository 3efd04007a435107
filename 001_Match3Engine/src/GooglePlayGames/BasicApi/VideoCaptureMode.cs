/*
 * Capture modes where Unknown is -1 and File, at zero, is the default value.
 */
namespace GooglePlayGames.BasicApi {
    public enum VideoCaptureMode {
        Unknown = -1,
        File = 0x0000,   // Defined to be 0 by the wrapped interface.
        Stream = 0x0001,  // Defined to be 1 by the wrapped interface.
    }
}
