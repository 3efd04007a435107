/*
 * The window confirming that the account is connected.
 */
using System;

namespace BackOfficeSDK
{
    internal interface ISuccessfulConnectionWindow : IWindow
    {
        event Action AcceptButtonClickEvent;
    }
}
