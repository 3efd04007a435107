/*
 * Flat serializable record of player progress. It covers currencies and hearts, match-3 level
 * state, heart recovery timing, win and loss streaks, invite, rate, follow and Facebook prompt
 * counters, and session statistics. All of it is held in public fields.
 */
using System;

[Serializable]
public class ProgressBlock {
    public int Hearts;
    public int Coins;
    public int Stars;
    public int Match3Level;
    public bool Match3LevelStarted;
    public bool WaitingForNextHeart;
    /// <summary>
    /// Recovery, save and create times are plain ints, so any timestamps stored here must fit in 32
    /// bits.
    /// </summary>
    public int NextHeartRecoveryTime;
    public int SaveTime;
    public int WinningStreak;
    public int LosingStreak;
    public bool UsedMesseges;
    public int InviteFriendsAttemts;
    public int LastLevelWithInviteFriends;
    public int LastLevelWithFacebookReminder;
    public int FacebookReminderAttemtsCount;
    public int LevelsRow;
    public int LastLevelCompleted;
    public bool EverFbLogin;
    public bool EverClickRateUs;
    public bool EverClickFollowUs;
    public bool InviteeChecked;
    public bool FbRewardReceived;
    public int FollowUsAttempts;
    public int RateUsAttempts;
    public int LastLevelWithFollowUs;
    public int LastLevelWithRateUs;
    public int CreateTime;
    public int PlayDuration;
    public int SignInCount;
    public int AdsViews;
    public int M3Reached;
    public int Retention;
    public int Invites;
    public string InviterSocialId;

    /// <summary>
    /// The empty constructor leaves every field at its default: zero, false or null.
    /// </summary>
    public ProgressBlock() {
    }
}
