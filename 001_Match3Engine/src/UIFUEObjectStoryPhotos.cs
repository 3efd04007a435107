/*
 * Tutorial for the journal's history photos. Stage 0 caches the journal dialog and makes the game
 * UI open the journal. Clicking the history photos tab advances to stage 1, which does nothing
 * beyond the base switch.
 */
using Assets.Scripts.Core;

public class UIFUEObjectStoryPhotos : UIRichFUEObject
{
    private JournalDialog _journalWindow;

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
            default:
                break;
        }
    }

    private void OnSwitchStage0()
    {
        _journalWindow = ManagerLocator.Get<IDialogManager>().GetDialog<JournalDialog>("JournalDialog");
        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ForceOpenJournal();
    }

    private void OnSwitchStage1()
    {
    }

    public void OnHistoryPhotosTabClick()
    {
        SwitchStage(1);
    }
}
