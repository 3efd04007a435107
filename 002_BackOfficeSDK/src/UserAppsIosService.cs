namespace BackOfficeSDK
{
    class UserAppsIosService : IUserAppsService
    {
        const string IOS_URL_SCHEME_FMT = "dorbero{0}";

        bool IUserAppsService.IsAppInstalled(UserApplicationData app)
        {
            // The system does not allow to determine is the app installed or not
            // for security reasons, therefore this always returns true 
            return true;
        }

        void IUserAppsService.OpenApp(UserApplicationData app)
        {
        }
    }
}
