/*
 * The split login screen: connect by e-mail, or with one of the sign-in service buttons.
 */
using System;

namespace BackOfficeSDK
{
    internal interface IEmailOrFacebookWindow : IWindow
    {
        event Action ConnectViaEmailButtonClickEvent;

        IAuthView AuthView { get; }

        void EnableButtons(bool value);
    }
}
