/*
 * Start screen of a battle pass event. Opening reports a show-up when the event has an analytics
 * part, and accept shows the event's popup and closes. Info opens the info popup ahead of the
 * queue with a callback that reopens the event's popup.
 */
using UnityEngine;
using UnityEngine.UI;
using SpecialEvents.Analytics;

namespace SpecialEvents.BattlePass
{
    public class BattlePassStartDialog : BaseDialogEventDialog<BattlePassEventItem>
    {
        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);

            var analyticsPart = _specialEvent.GetPart<BattlePassAnalyticsPart>();
            if (analyticsPart != null)
            {
                analyticsPart.TrackShowUp(_openParams != null && _openParams.auto);
            }
        }

        public override void OnAcceptButtonClick()
        {
            if (IsOpened)
            {
                _specialEvent.ShowPopup();
                Close();
            }
        }

        public override void OnDeclineButtonClick()
        {
            if (IsOpened)
            {
                // Cleared first so a repeated click is ignored before the event is disabled.
                IsOpened = false;
                base.OnDeclineButtonClick();

                Match3Engine.LevelLoadController.DisableEvent();
            }
        }

        public virtual void OnInfoButtonClick()
        {
            ManagerLocator.Get<IDialogManager>().OpenBeforeQueue<BaseDialog>(_specialEvent.infoPopupName, x => _specialEvent.ShowPopup());
            Close();
        }
    }
}
