/*
 * The window where the player types an e-mail to be sent a code, with the sign-in service buttons.
 */
using System;

namespace BackOfficeSDK
{
    internal interface ILoginWithEmailWindow : IWindow
    {
        event Action CancelButtonClickEvent;
        event Action<string> SubmitEmailButtonClickEvent;

        IAuthView AuthView { get; }

        void UpdateEmail(string email);

        void UpdateLinkTokenErrorStatus(AuthLinkToken linkToken);

        void UpdateBackButtonVisibility(bool value);

        void StartEmailSubmitLoading();

        void FinishEmailSubmitLoading();

        void EnableButtons(bool value);
    }
}
