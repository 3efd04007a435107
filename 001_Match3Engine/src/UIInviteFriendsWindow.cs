/*
 * Window whose button opens the friends platform invite flow for the main scene and then closes
 * itself.
 */
using UnityEngine;

public class UIInviteFriendsWindow : UIBaseWindow
{

    public void InviteFriendsButtonAction()
    {
        MonoSingleton<SocialController>.Instance.FriendsPlatform.TryOpenInviteFriends(InvitationType.MainScene);
        CloseWindow();
    }

    public void ButtonCloseAction()
    {
        CloseWindow();
    }

}
