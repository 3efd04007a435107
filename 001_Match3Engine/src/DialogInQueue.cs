/*
 * Holds a deferred dialog request (id, arguments and close callback) so the dialog can be opened
 * later through the registered IDialogManager.
 */
using System;

public class DialogInQueue<TDialog> : IDialogInQueue where TDialog : BaseDialog
{
    public Action<PopupCallbackParameters> onClose;
    object[] param;
    public string id;

    public DialogInQueue(string dialogId, object[] param, Action<PopupCallbackParameters> onClose)
    {
        this.param = param;
        this.id = dialogId;
        this.onClose = onClose;
    }
    public string GetIdDialog()
    {
        return id;
    }
    public void OpenDialogWithParams()
    {
        // Opens the dialog as BaseDialog whatever TDialog is, passing along the stored arguments.
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(id, onClose, param);
    }
}
