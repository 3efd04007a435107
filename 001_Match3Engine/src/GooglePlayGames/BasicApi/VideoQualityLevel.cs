/*
 * Quality levels run from SD at zero, the default, to FullHD at 3, with Unknown at -1.
 */
namespace GooglePlayGames.BasicApi {
    public enum VideoQualityLevel {
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3,
    }
}
