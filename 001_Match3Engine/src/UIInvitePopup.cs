/*
 * Invite asks the friends platform to open friend invitations with the between-levels reminder
 * type, then closes the popup.
 */
using Assets.Scripts.Core;

public class UIInvitePopup : UIPopupWindow
{
    public override void OpenWindow()
    {
        base.OpenWindow();
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
    }

    public void Invite()
    {
        MonoSingleton<SocialController>.Instance.FriendsPlatform.TryOpenInviteFriends(InvitationType.ReminderBetweenLevels);
        CloseWindow();
    }
}
