/*
 * The window showing a server's error code and message.
 */
using System;

namespace BackOfficeSDK
{
    internal interface IErrorWindow : IWindow
    {
        event Action CloseButtonClickEvent;

        void UpdateText(int errorCode, string message);
    }
}
