/*
 * Creates, opens, queues and closes dialogs by id and type. A dialog either opens at once through
 * Open or waits in a queue through OpenInQueue, and the queue moves on through
 * OpenNextDialogInQueue, with a settable StopShowQueue flag next to it. Events announce creation,
 * opening and exit. Lookups find dialogs by type, by name, by predicate, or without creating one.
 */
using System;
using System.Collections.Generic;

public interface IDialogManager : IManager
{
    bool StopShowQueue
    {
        get;
        set;
    }
    event Action<BaseDialog> OnCreateDialog;

    event Action OnOpenDialog;

    event Action OnExitDialog;

    /// <summary>
    /// Extra values pass through as an object array, and the close callback is optional, with null
    /// as its default.
    /// </summary>
    void Open<TDialog>(string dialogId, Action<PopupCallbackParameters> onClose = null, params object[] param) where TDialog : BaseDialog;
    /// <summary>
    /// Same signature as Open, so switching between immediate and queued opening only changes the
    /// method called.
    /// </summary>
    void OpenInQueue<TDialog>(string dialogId, Action<PopupCallbackParameters> onClose = null, params object[] param) where TDialog : BaseDialog;

    /// <summary>
    /// Queues the dialog at the front, so it opens before the others waiting.
    /// </summary>
    void OpenBeforeQueue<TDialog>(string dialogId, Action<PopupCallbackParameters> onClose = null, params object[] param) where TDialog : BaseDialog;

    /// <summary>
    /// Opens like Open, taking the dialog from the database of the game's own resources.
    /// </summary>
    void OpenFromRes<TDialog>(string dialogId, Action<PopupCallbackParameters> onClose = null, params object[] param) where TDialog : BaseDialog;

    T GetStaticDialog<T>(string name) where T : UnityEngine.Component;

    
    void Close<T>() where T : BaseDialog;

    /// <summary>
    /// Get open dialog of given type
    /// </summary>
    /// <typeparam name="TDialog">Type of dialog</typeparam>
    /// <returns>Dialog of given type</returns>
    BaseDialog GetOpenedDialog<TDialog>() where TDialog : BaseDialog;
    void ProccessDialogs();
    bool HasOpenedDialogs();

    /// <summary>
    /// Если окно с переданым id уже в очереди
    /// </summary>
    /// <param name="dialogId"></param>
    /// <returns></returns>
    bool IsDialogueQueued(string dialogId);

    /// <summary>
    /// If dialog is already opened
    /// </summary>
    bool IsDialogueOpened(string dialogId);

    /// <summary>
    /// Correctly remove dialog if for some reasons 
    /// you need to close it not by its 'Destroy()' method
    /// </summary>
    void RemoveDialog(BaseDialog dialog);

    BaseDialog GetLastDialog(Func<BaseDialog, bool> predicate = null);

    void OpenNextDialogInQueue();

    int ActiveWindowsCount { get; }

    /// <summary>
    /// Closing all dialogs reports completion through onClose instead of returning when done.
    /// </summary>
    void CloseAllOpenedDialogs(Action onClose = null);

    IEnumerable<BaseDialog> GetDialogs();

    /// <summary>
    /// Get dialog by its type using Name property
    /// </summary>
    /// <typeparam name="TDialog">Dialog type</typeparam>
    TDialog GetDialogByName<TDialog>(string dialogId) where TDialog : BaseDialog;

    T GetDialog<T>(string name) where T : BaseDialog;

    /// <summary>
    /// Serves manager's needs to find a dialog window and not create it.
    /// For example, method could be used to find and provide online info in initial chat window.
    /// </summary>
    /// <typeparam name="T">Type of the dialog window</typeparam>
    /// <param name="name">Dialog window name</param>
    /// <returns>Dialog if found, null if not found</returns>
    T FindDialogNotCreate<T>(string name) where T : BaseDialog;

    void AddDialogInOpen(BaseDialog dialog);

    void ClearDialogsQueue();
}
