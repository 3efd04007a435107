/*
 * The account settings window: the current game and the linked services, with link and unlink clicks.
 */
using System;
using System.Collections.Generic;

namespace BackOfficeSDK
{
    internal interface ISettingsWindow : IWindow
    {
        event Action<string> LinkServiceButtonClickEvent;
        event Action<UserServiceData> UnlinkServiceButtonClickEvent;

        void UpdateMyApp(UserApplicationData myApp);

        void UpdateServices(List<UserServiceData> services, List<string> supportedServiceTypes);

        void AddService(UserServiceData service);

        void RemoveService(UserServiceData service);

        void StartLinkLoading(string serviceType);

        void FinishLinkLoading(string serviceType);

        void StartUnlinkLoading(UserServiceData service);

        void FinishUnlinkLoading(UserServiceData service);
    }
}
