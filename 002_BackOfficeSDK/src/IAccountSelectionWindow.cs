/*
 * The window listing the remembered e-mail accounts to sign in with again, remove, or connect another.
 */
using System;

namespace BackOfficeSDK
{
    internal interface IAccountSelectionWindow : IWindow
    {
        event Action<string> SelectAccountButtonClickEvent;
        event Action<string> RemoveAccountButtonClickEvent;
        event Action ConnectAccountButtonClickEvent;

        void AddSavedAccount(string email);

        void RemoveSavedAccount(string email);

        void StartAccountLoading(string email);

        void FinishAccountLoading(string email);
    }
}
