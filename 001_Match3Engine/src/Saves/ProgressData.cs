/*
 * The player's progress, the heart of the save (SavesData.Progress, StorageController.Progress):
 * the currencies (Coins, Stars - the keys that quests cost - and Hearts, the lives, with the time the
 * next heart comes back and the end of unlimited hearts), the match-3 level reached and the level
 * being played, streaks, the reminders' counters, first-time flags (FUE, UI notification flags),
 * sign-in facts, rating, and the tokens of rewards that push notifications brought. CreateTime is when
 * the player first started; SaveTime when the progress was last written (StorageController sets it).
 */
using System.Collections.Generic;
using PlayerRating;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ProgressBlockSerializer))]
public class ProgressData
{
    // First-time events of the progress, kept as bits in FUE.
    [System.Flags]
    public enum FUEFlags
    {
        None = 0,
        TournamentStarted = 1 << 0,
        TournamentLevelCompleted = 1 << 1
    }

    public const int DefaultHearts = 5;

    [ExtendedDataMember("c", DataMemberSerializationOptions.EncodeDefaultValue)]
    public int Coins { get; set; }

    [ExtendedDataMember("s", DataMemberSerializationOptions.EncodeDefaultValue)]
    public int Stars { get; set; }

    [ExtendedDataMember("h", DataMemberSerializationOptions.EncodeDefaultValue)]
    public int Hearts { get; set; }

    [ExtendedDataMember("nhr", DataMemberSerializationOptions.Compact)]
    public int NextHeartRecoveryTime { get; set; }

    [ExtendedDataMember("wnh", DataMemberSerializationOptions.Compact)]
    public bool WaitingForNextHeart { get; set; }

    [ExtendedDataMember("ihe", DataMemberSerializationOptions.Compact)]
    public int InfiniteHeartsEndTime { get; set; }

    [ExtendedDataMember("l", DataMemberSerializationOptions.EncodeDefaultValue)]
    public int Match3Level { get; set; }

    [ExtendedDataMember("ls", DataMemberSerializationOptions.Compact)]
    public bool Match3LevelStarted { get; set; }

    [ExtendedDataMember("st", DataMemberSerializationOptions.Compact)]
    public int SaveTime { get; set; }

    [ExtendedDataMember("ct", DataMemberSerializationOptions.Compact)]
    public int CreateTime { get; set; }

    [ExtendedDataMember("pd", DataMemberSerializationOptions.Compact)]
    public int PlayDuration { get; set; }

    [ExtendedDataMember("sic", DataMemberSerializationOptions.Compact)]
    public int SignInCount { get; set; }

    [ExtendedDataMember("ws", DataMemberSerializationOptions.Compact)]
    public int WinningStreak { get; set; }

    [ExtendedDataMember("los", DataMemberSerializationOptions.Compact)]
    public int LosingStreak { get; set; }

    [ExtendedDataMember("lr", DataMemberSerializationOptions.Compact)]
    public int LevelsInRowWithOutFail { get; set; }

    [ExtendedDataMember("llc", DataMemberSerializationOptions.Compact)]
    public int LastLevelCompleted { get; set; }

    [ExtendedDataMember("fue", DataMemberSerializationOptions.Compact)]
    public int FUE { get; set; }

    [ExtendedDataMember("uin", DataMemberSerializationOptions.Compact)]
    public int UINotifications { get; set; }

    [ExtendedDataMember("um", DataMemberSerializationOptions.Compact)]
    public bool UsedMessegesEver { get; set; }

    [ExtendedDataMember("efb", DataMemberSerializationOptions.Compact)]
    public bool EverLoginToFacebook { get; set; }

    [ExtendedDataMember("ewc", DataMemberSerializationOptions.Compact)]
    public bool EverLoginWhaleConnect { get; set; }

    [ExtendedDataMember("wcr", DataMemberSerializationOptions.Compact)]
    public bool WhaleConnectRewardReceived { get; set; }

    // An update of the game waits for its reward (the game-updated popup's).
    [ExtendedDataMember("gru", DataMemberSerializationOptions.Compact)]
    public bool GetRewardForUpdate { get; set; }

    [ExtendedDataMember("ifa", DataMemberSerializationOptions.Compact)]
    public int InviteFriendsAttemtsCount { get; set; }

    [ExtendedDataMember("llif", DataMemberSerializationOptions.Compact)]
    public int LastLevelWithInviteFriends { get; set; }

    [ExtendedDataMember("fra", DataMemberSerializationOptions.Compact)]
    public int FacebookReminderAttemtsCount { get; set; }

    [ExtendedDataMember("llfr", DataMemberSerializationOptions.Compact)]
    public int LastLevelWithFacebookReminder { get; set; }

    [ExtendedDataMember("ecr", DataMemberSerializationOptions.Compact)]
    public bool EverClickRateUs { get; set; }

    [ExtendedDataMember("rua", DataMemberSerializationOptions.Compact)]
    public int RateUsAttempts { get; set; }

    [ExtendedDataMember("llru", DataMemberSerializationOptions.Compact)]
    public int LastLevelWithRateUs { get; set; }

    [ExtendedDataMember("ecf", DataMemberSerializationOptions.Compact)]
    public bool EverClickFollowUs { get; set; }

    [ExtendedDataMember("fua", DataMemberSerializationOptions.Compact)]
    public int FollowUsAttempts { get; set; }

    [ExtendedDataMember("llfu", DataMemberSerializationOptions.Compact)]
    public int LastLevelWithFollowUs { get; set; }

    [ExtendedDataMember("av", DataMemberSerializationOptions.Compact)]
    public int AdsViews { get; set; }

    [ExtendedDataMember("aid", DataMemberSerializationOptions.Compact)]
    public int AvatarId { get; set; }

    [ExtendedDataMember("cfr", DataMemberSerializationOptions.Compact)]
    public int CurrentFriendsRewardCount { get; set; }

    [ExtendedDataMember("cpc", DataMemberSerializationOptions.Compact)]
    public string CurrentPlayableChallenge { get; set; }

    [ExtendedDataMember("flk", DataMemberSerializationOptions.Compact)]
    public string FinishedLeaderBoardKey { get; set; }

    [ExtendedDataMember("flg", DataMemberSerializationOptions.Compact)]
    public int FinishedLeaderBoardGid { get; set; }

    [ExtendedDataMember("isi", DataMemberSerializationOptions.Compact)]
    public string InviterSocialId { get; set; }

    [ExtendedDataMember("r", DataMemberSerializationOptions.Compact)]
    public int Rating { get; set; }

    [ExtendedDataMember("ri", DataMemberSerializationOptions.OmitIfNull)]
    public List<RatingItemSavedData> RatingItems { get; set; }

    [ExtendedDataMember("buc")]
    public Dictionary<string, int> BoostsUsedCounter { get; set; }

    [ExtendedDataMember("rt")]
    public List<string> RewardTokens { get; set; }

    // The keys of the match-3 tutorial mechanics played through.
    [ExtendedDataMember("fuek")]
    public List<string> FUEMechanics { get; set; }

    // When the progress was last brought up to date in this run (not saved: read from SaveTime).
    public int LastUpdateTime { get; set; }

    public ProgressData()
    {
        Hearts = DefaultHearts;
        BoostsUsedCounter = new Dictionary<string, int>();
        RewardTokens = new List<string>();
        FUEMechanics = new List<string>();
    }

    public void AddFUEFlags(FUEFlags flags)
    {
        FUE |= (int)flags;
    }

    public bool CheckFUEFlags(FUEFlags flags)
    {
        return (FUE & (int)flags) == (int)flags;
    }

    public void AddUInotificationFlags(UINotificationsFlags flags)
    {
        UINotifications |= (int)flags;
    }

    public void RemoveUINotificationflags(UINotificationsFlags flags)
    {
        UINotifications &= ~(int)flags;
    }

    public bool CheckUINotificationFlags(UINotificationsFlags flags)
    {
        return (UINotifications & (int)flags) != 0;
    }

    public void AddRewardToken(string token)
    {
        if (!string.IsNullOrEmpty(token) && !RewardTokens.Contains(token))
            RewardTokens.Add(token);
    }

    public void RemoveRewardToken(string token)
    {
        RewardTokens.Remove(token);
    }

    // The oldest reward token not yet used, or null.
    public string GetNextRewardToken()
    {
        return RewardTokens.Count > 0 ? RewardTokens[0] : null;
    }

    // Whether the player started the game on the current (UTC) calendar day.
    public bool IsRegistrationDayNow()
    {
        if (CreateTime <= 0)
            return true;
        var created = DateTimeUtils.UnixTimeToDateTime(CreateTime).Date;
        return created == DateTimeUtils.UnixTimeToDateTime(DateTimeUtils.GetCurrentTime()).Date;
    }
}
