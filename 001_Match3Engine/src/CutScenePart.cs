/*
 * An event's part that plays the event's cutscene: the cutscene dialog (CutSceneDialog) with its
 * quest, waiting its turn in the dialogs' queue. The caller hears, once the dialog has closed, that
 * it played; with no quest set nothing plays and it hears so at once. StartCutScenePart plays it at
 * the event's start.
 */
using System;

public abstract class CutScenePart : EventPart
{
    public string questId;

    public override void OnInit()
    {
    }

    protected void PlayCutSceneQueued(Action<bool> onPlayed)
    {
        if (string.IsNullOrEmpty(questId))
        {
            onPlayed(false);
            return;
        }
        ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>(UIConstants.DIALOG_CUTSCENE_DIALOG, x => onPlayed(true), questId);
    }
}
