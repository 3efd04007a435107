/// <summary>
/// Referral analytics: friend actions with the friend's level and the active tab, friends-window
/// actions with the friend count, and invitations by sender id.
/// </summary>
public interface IReferralsAnalytics : IEventHandler
{
    void FriendAction(string actionId, string friendId, int friendLevelId, int activeTab);
    void FriendsWindow(string actionId, int currentFriendsAmount, int activeTab);
    void InvitationFriends(string userIdInvitationSender);
}
