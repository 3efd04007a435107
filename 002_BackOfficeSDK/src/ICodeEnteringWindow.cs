/*
 * The window where the player types the code sent to the e-mail.
 */
using System;

namespace BackOfficeSDK
{
    internal interface ICodeEnteringWindow : IWindow
    {
        event Action CancelButtonClickEvent;
        event Action<uint> SubmitCodeButtonClickEvent;

        void UpdateEmail(string email);

        void StartCodeSubmitLoading();

        void FinishCodeSubmitLoading();
    }
}
