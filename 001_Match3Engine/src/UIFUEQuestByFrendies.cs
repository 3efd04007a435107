/*
 * In stage 0, finds the first available journal quest that can be passed by Frendies. If one
 * exists and stages are configured, an update action keeps the current stage's circle mask over
 * that quest's Frendies-complete button.
 */
using Assets.Scripts.Core;
using System.Linq;

public class UIFUEQuestByFrendies : UIRichFUEObject
{
    public override void SwitchStage(int stageIndex)
    {
        base.SwitchStage(stageIndex);
        switch (stageIndex)
        {
            case 0:
                OnSwitchStage0();
                break;
            default:
                break;
        }
    }

    private void OnSwitchStage0()
    {
        var questContainer = ManagerLocator.Get<IDialogManager>().GetDialog<JournalDialog>("JournalDialog").questsContainer;
        UIQuestElement posFrendiesQuest = questContainer.GetAllAvailableQuests().FirstOrDefault(x => x.GetQuest().CanPassQuestByFrendies());

        if (posFrendiesQuest != null)
        {
            // The mask is only tracked when at least one stage exists. With no stages, nothing
            // follows the button.
            if (stages.Length > 0)
            {
                // The lambda captures the quest element, so each run of the action reads the
                // button's current position.
                SetUpdateAction(() => { GetcurrentStage().circleMask.position = posFrendiesQuest.ButtonFrendiesComplete.transform.position; }, true);
            }
        }
    }
}
