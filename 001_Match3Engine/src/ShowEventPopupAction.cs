/*
 * Scene action that opens the dialog of a named special event through the dialog manager's queue,
 * then finishes without waiting for the dialog to close.
 */
using System;
using UnityEngine;

public class ShowEventPopupAction : ScActionBase
{
    [SerializeField]
    private string _specialEventName;
    public override void Start()
    {
        base.Start();
        ShowEventWindow();
        Finish();
    }

    public override void ForceFinish()
    {
        base.ForceFinish();
        ShowEventWindow();
    }

    public void ShowEventWindow()
    {
        // check by event name
        if (!String.IsNullOrEmpty(_specialEventName))
        {            
            var eventItem = GameController.Instance.SpecialEvents.GetSpecialItemById(_specialEventName);
            // An unknown or unavailable event only logs an error, and no dialog is queued.
            if (eventItem == null || !eventItem.IsAvailable())
            {
                Debug.LogErrorFormat("special event with name {0} is absent or not available", _specialEventName);
                return;
            }

            var dialogName = eventItem.GetDialogName();
            ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(dialogName, null, this);
        }
    }
}
