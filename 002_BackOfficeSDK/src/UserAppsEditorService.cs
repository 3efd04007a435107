/*
 * In the editor, no app counts as installed, and OpenApp always opens the Google Play web page for
 * the app's platform id.
 */
namespace BackOfficeSDK
{
    class UserAppsEditorService: IUserAppsService
    {
        const string GOOGLE_PLAY_STORE_LINK_FMT = "https://play.google.com/store/apps/details?id={0}";

        bool IUserAppsService.IsAppInstalled(UserApplicationData app)
        {
            return false;
        }
        
        void IUserAppsService.OpenApp(UserApplicationData app)
        {
            string url = string.Format(GOOGLE_PLAY_STORE_LINK_FMT, app.platformId);
            UnityEngine.Application.OpenURL(url);
        }
    }
}
