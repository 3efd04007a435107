/*
 * The account's main window: the player's games and the other games, with settings, sign-out, open
 * and install clicks.
 */
using System;

namespace BackOfficeSDK
{
    internal interface IMainWindow : IWindow
    {
        event Action SettingsButtonClickEvent;
        event Action SignOutButtonClickEvent;
        event Action<short> OpenAppButtonClickEvent;
        event Action<short> InstallButtonClickEvent;

        void AddToMyApps(UserApplicationData app, ApplicationType appType);

        void AddToOtherApps(UserApplicationData app, ApplicationType appType);
    }
}
