/*
 * Command that opens a dialog by id for a special event, either through the dialog manager's queue
 * or directly. The event is passed as the dialog parameter, along with an optional close callback.
 */
using System;

public class OpenEventDialogCommand : ICommand
{
    private string _dialogID;
    private SpecialEventItem _specialEvent;
    private bool _inQueue;

    private Action<PopupCallbackParameters> _onClose;

    public OpenEventDialogCommand(SpecialEventItem eventItem, string dialogId, bool inQueue, Action<PopupCallbackParameters> onClose = null)
    {
        _dialogID = dialogId;
        _specialEvent = eventItem;
        _inQueue = inQueue;
        _onClose = onClose;
    }

    public void Execute()
    {
        // Whether OpenInQueue or Open is used is fixed when the command is constructed.
        if (_inQueue)
        {
            ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(_dialogID, _onClose, _specialEvent);
        }
        else
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_dialogID, _onClose, _specialEvent);
        }
    }
}
