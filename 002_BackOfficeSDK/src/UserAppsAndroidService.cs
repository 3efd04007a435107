/*
 * Checks and launches other apps on Android by their platform id through NativeManager. When the
 * app is not installed, OpenApp opens its store page through a market URL instead.
 */
namespace BackOfficeSDK
{
    class UserAppsAndroidService : IUserAppsService
    {
        const string ANDROID_STORE_LINK_FMT = "market://details?id={0}";

        bool IUserAppsService.IsAppInstalled(UserApplicationData app)
        {
            return NativeManager.IsAppInstalled(app.platformId);
        }

        void IUserAppsService.OpenApp(UserApplicationData app)
        {
            var isInstalled = NativeManager.IsAppInstalled(app.platformId);
            if(isInstalled)
            {
                NativeManager.OpenInstalledApp(app.platformId);
            }
            else
            {
                string url = string.Format(ANDROID_STORE_LINK_FMT, app.platformId);
                UnityEngine.Application.OpenURL(url);
            }
        }
    }
}
