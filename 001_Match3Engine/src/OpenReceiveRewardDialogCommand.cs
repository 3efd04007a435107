/*
 * Command that opens a reward-receiving dialog by id with its parameters. It goes through the
 * dialog manager's queue or opens directly, depending on the flag set at construction.
 */
using System;

public class OpenReceiveRewardDialogCommand : ICommand
{
    private string _dialogID;
    private ReceiveRewardsDialogParams _dialogParams;
    private bool _inQueue;

    private Action<PopupCallbackParameters> _onClose;

    /// <summary>
    /// Unlike OpenEventDialogCommand, the close callback has no default here and comes before the
    /// dialog parameters.
    /// </summary>
    public OpenReceiveRewardDialogCommand(string dialogId, bool inQueue, Action<PopupCallbackParameters> onClose, ReceiveRewardsDialogParams dialogParams)
    {
        _dialogID = dialogId;
        _dialogParams = dialogParams;
        _inQueue = inQueue;
        _onClose = onClose;
    }

    public void Execute()
    {
        if (_inQueue)
        {
            ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(_dialogID, _onClose, _dialogParams);
        }
        else
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_dialogID, _onClose, _dialogParams);
        }
    }
}
