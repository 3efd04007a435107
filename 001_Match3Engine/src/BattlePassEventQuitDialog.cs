/*
 * Quit dialog for the battle pass event that, on opening, shows the current level's event score
 * from the event's BattlePassMatch3TaskLogic part, if it has one.
 */
using SpecialEvents.BattlePass;
using TMPro;
using UnityEngine;

public class BattlePassEventQuitDialog : BaseDialogEventDialog<BattlePassEventItem>
{
    public TextMeshProUGUI ScoreText;

    protected override void OnOpen(object[] param)
    {
        base.OnOpen(param);
        var logic = _specialEvent.GetPart<BattlePassMatch3TaskLogic>();
        if (logic)
        {
            ScoreText.text = logic.EventLevelScore.ToString();
        }
    }
}
