/*
 * Dialog whose accept button opens "SubscriptionsDialog" with a callback that does nothing, then
 * runs the base accept handling.
 */
using Core.GameSubscription;

namespace Core.GameSubscription
{
    public class SubscriptionsTrialDialog : BaseDialog
    {
        public override void OnAcceptButtonClick()
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("SubscriptionsDialog", param => { });
            base.OnAcceptButtonClick();
        }
    }
}
