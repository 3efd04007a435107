/*
 * The overlay's header: back and quit buttons and the account's e-mail.
 */
using System;

namespace BackOfficeSDK
{
    internal interface IHeaderWindow : IWindow
    {
        event Action BackButtonClickEvent;
        event Action QuitButtonClickEvent;

        void UpdateEmail(string email);

        void HideEmail();

        void ShowBackButton();

        void HideBackButton();
    }
}
