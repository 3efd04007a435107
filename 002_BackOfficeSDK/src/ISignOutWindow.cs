/*
 * The sign-out window: cancel, sign out (here or on all devices) with the remember-account choice.
 */
using System;

namespace BackOfficeSDK
{
    internal interface ISignOutWindow : IWindow
    {
        event Action CancelButtonClickEvent;
        event Action<bool> SignOutButtonClickEvent;
        event Action<bool> SignOutAllDevicesButtonClickEvent;

        void UpdateEmail(string email);

        void StartSignOutLoading();

        void FinishSignOutLoading();
    }
}
