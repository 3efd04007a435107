/*
 * The platform's side of the player's other games: whether one is installed, and opening it (or its
 * store page).
 */
namespace BackOfficeSDK
{
    internal interface IUserAppsService
    {
        bool IsAppInstalled(UserApplicationData app);

        void OpenApp(UserApplicationData app);
    }
}
