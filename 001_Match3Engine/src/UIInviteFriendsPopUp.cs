/*
 * Opens as a plain popup; InviteFriends starts a friend-invitation share through
 * SocialController's ShareWithLogin.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInviteFriendsPopUp : UIPopupWindow
{
    public void OpenPopUpWithRewardSet(InvitationType type = InvitationType.MainScene)
    {
        OpenWindow();
    }

    public void InviteFriends()
    {
        MonoSingleton<SocialController>.Instance.ShareWithLogin(SocialShareType.InviteFriends,string.Empty);
    }
}
