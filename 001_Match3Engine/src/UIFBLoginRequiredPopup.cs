/*
 * Closes the popup on the login button. If the player is not logged in, it opens "FacebookSignIn"
 * for someone who never logged in before. Otherwise it logs in with an internet check and no
 * reward type.
 */
using Assets.Scripts.Core;

public class UIFBLoginRequiredPopup : UISimplePopupWindow
{
    #region Methods

    public void OnFBLoginButtonClick()
    {
        CloseWindow();

        if (!SocialController.Instance.FriendsPlatform.IsLoggedIn())
        {
            if (!StorageController.Instance.Progress.EverLoginToFacebook)
            {
                UIMainController.Instance.GetWindow("FacebookSignIn").OpenWindow();
            }
            else
            {
                SocialController.Instance.FriendsPlatform.LoginToFbWithInternetChecking(FacebookSocialPlatform.FbLoginRewardedType.None, null);
            }
        }
    }

    #endregion
}
