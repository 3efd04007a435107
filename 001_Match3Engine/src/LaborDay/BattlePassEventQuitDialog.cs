/*
 * End-of-level dialog that shows the event level score when the event has its match-3 task logic
 * part.
 */
using DG.Tweening;
using I2.Loc;
using LaborDay;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace LaborDay
{
    public class BattlePassEventQuitDialog : BaseDialogEventDialog<LaborDayEventItem>
    {
        public TextMeshProUGUI ScoreText;

        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);
            LaborDayMatch3TaskLogic battlePassLogic = _specialEvent.GetPart<LaborDayMatch3TaskLogic>();
            // Unity's object truth check skips the text update when the part is absent.
            if (battlePassLogic)
                ScoreText.text = battlePassLogic.EventLevelScore.ToString();
        }
    }
}
