/*
 * Start dialog. Accepting resets event progress, opens the main event popup, marks the event
 * started and reports the start to analytics.
 */
using SpecialEvents.Analytics;

namespace PatrickEvent
{
    public class PatrickStartDialog : BaseDialogEventDialog<PatrickEventItem>
    {
        public override void OnAcceptButtonClick()
        {
            _specialEvent.ResetEvent();
            
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_specialEvent.popupName, null, _specialEvent);
            _specialEvent.SaveItem.isStarted = true;
            
            EventManager.Instance.Call<IPatrickAnalytics>(x => x.OnEventStarted());

            base.OnAcceptButtonClick();
        }
    }
}
