/*
 * Contract for dialogs opened with an optional close callback and arguments.
 */
using System;

public interface IDialog
{
    void Open(Action<PopupCallbackParameters> onClose = null, params object[] param);
    void Close();
}
