/*
 * Hint dialog. Accepting opens the match-3 start window, and if that is not accepted the event's
 * main popup is reopened.
 */
namespace PatrickEvent
{
    public class PatrickHintDialog : BaseDialogEventDialog<PatrickEventItem>
    {
        public override void OnAcceptButtonClick()
        {
            if (IsOpened == false) return;

            GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow(true, (x) =>
            {
                if (x.CallbackType != PopupCallbackType.Accepted)
                {
                    ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_specialEvent.popupName, null, _specialEvent);
                }
            });
            base.OnAcceptButtonClick();
        }

        public override void Close()
        {
            // Only guards against closing twice. The rest is left to the base Close.
            if (IsOpened == false) return;

            base.Close();
        }
    }
}
