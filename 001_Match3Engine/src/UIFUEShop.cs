/*
 * Shop tutorial that hides the journal dialog's FUE elements on stage 0. Stages 1 and 2 call
 * handlers that add nothing beyond the base switch, and other indexes get only the base behavior.
 */
using Assets.Scripts.Core;
using UnityEngine;

public class UIFUEShop : UIRichFUEObject
{
    public override void SwitchStage(int stageIndex)
    {
        base.SwitchStage(stageIndex);
        switch (stageIndex)
        {
            case 0:
                OnSwitchStage0();
                break;
            case 1:
                OnSwitchStage1();
                break;
            case 2:
                OnCloseWindow();
                break;
        }
    }

    private void OnSwitchStage0()
    {
        // The journal dialog is fetched by its registered name on every stage 0 entry rather than
        // cached in a field.
        JournalDialog _journalWindow = ManagerLocator.Get<IDialogManager>().GetDialog<JournalDialog>("JournalDialog");
        _journalWindow.HideFUEElements();
    }

    private void OnSwitchStage1()
    {
    }

    private void OnCloseWindow()
    {
    }
}
