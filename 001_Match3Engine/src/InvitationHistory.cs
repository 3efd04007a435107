/*
 * Serializable record of invitation progress, written by a custom serializer under short compact
 * keys. It keeps a running invited-friends total, reported to analytics with its old and new
 * values whenever analytics is present. It also holds an inviter social id and a reward counter
 * whose window opens at the first stored reward.
 */
using UnityEngine;
using GameDevWare.Serialization;

[TypeSerializer(typeof(InvitationHistorySerializer))]
public class InvitationHistory
{
	[ExtendedDataMember("f", DataMemberSerializationOptions.Compact)]
	public int FriendsInvited { get; set; }

    [ExtendedDataMember("si", DataMemberSerializationOptions.Compact)]
    public string InviterSocialId { get; set; }

    [ExtendedDataMember("rdst", DataMemberSerializationOptions.Compact)]
    public int RewardDayStartTime { get; set; }

    [ExtendedDataMember("rdc", DataMemberSerializationOptions.Compact)]
    public int RewardDayCount { get; set; }

    [ExtendedDataMember("afi", DataMemberSerializationOptions.Compact)]
    public bool AllFriendsInvited { get; set; }

    public void AddInviteFriends(int amount)
	{
		int oldFriendsInvited = FriendsInvited;
		FriendsInvited += amount;
        if (MonoSingleton<AnalyticsController>.HasInstance)
        {
            MonoSingleton<AnalyticsController>.Instance.TrackNewFriendsInvited(oldFriendsInvited, FriendsInvited);
        }
	}

    public void UpdateFBInviterId()
    {
        // The inviter id is fetched only while it is empty; once it has a value, later calls never
        // overwrite it.
        if (string.IsNullOrEmpty(InviterSocialId))
        {
            InviterSocialId = MonoSingleton<SocialController>.Instance.FriendsPlatform.GetFBInviterId();
            if (!string.IsNullOrEmpty(InviterSocialId))
            {
                Debug.Log("Update inviter social id = " + InviterSocialId);
            }
        }
    }

    public void StoreInvitationReward()
    {
        // The window's start time is set only by the first reward after a reset, so later rewards
        // add to the same window.
        if(RewardDayCount == 0)
        {
            RewardDayStartTime = DateTimeUtils.GetCurrentTime();
        }
        RewardDayCount++;
    }

    public int GetActualRewardDayCount()
    {
        // This getter is the only place the window expires; StoreInvitationReward does not check
        // it. With a start of 1000, a current time of 87401 exceeds 1000 + 86400, so both fields
        // reset and 0 is returned.
        if(DateTimeUtils.GetCurrentTime() > RewardDayStartTime + 86400)
        {
            RewardDayStartTime = 0;
            RewardDayCount = 0;
        }
        return RewardDayCount;
    }
}
