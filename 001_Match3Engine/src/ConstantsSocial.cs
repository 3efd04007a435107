/// <summary>
/// Constants for social leaderboards
/// </summary>
public static class ConstantsSocial
{
    //Google

    public static string LEADERBOARD_LEVELS_ID_ANDROID = "YOUR_ANDROID_LEADERBOARD_ID";

    //Game Center

    public static string LEADERBOARD_LEVELS_ID_IOS = "levels_completed";
}
