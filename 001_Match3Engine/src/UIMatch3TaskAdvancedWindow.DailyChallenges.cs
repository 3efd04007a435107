/*
 * UIMatch3TaskAdvancedWindow's part that waits on the daily challenges (GameController.DailyChallenges): the challenge's
 * tutorial shown as a daily challenge's level starts.
 */
public partial class UIMatch3TaskAdvancedWindow
{
    partial void ShowDailyChallengeFUE()
    {
        GameController.Instance.DailyChallenges.ShowFUE("dc_enter_match3");
    }
}
