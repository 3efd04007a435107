/*
 * Dialog whose Invite action opens the invite-friends flow as a between-levels reminder, then
 * closes.
 */
using UnityEngine;

public class InviteDialog : BaseDialog
{
    public void Invite()
    {
        MonoSingleton<SocialController>.Instance.FriendsPlatform.TryOpenInviteFriends(InvitationType.ReminderBetweenLevels);
        Close();
    }
}
