/*
 * The no-connection window: retry, and close when the request may be given up.
 */
using System;

namespace BackOfficeSDK
{
    internal interface INoConnectionWindow : IWindow
    {
        event Action RetryButtonClickEvent;
        event Action CloseButtonClickEvent;

        void SetCancelable(bool value);
    }
}
