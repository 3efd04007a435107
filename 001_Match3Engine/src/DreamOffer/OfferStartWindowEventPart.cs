/*
 * Shows the offer popup from the start window only when the event is available, has not started,
 * and its dialog is neither open nor queued. If the purchase controller is not initialized yet,
 * showing waits for its initialized event; the handler unsubscribes itself first, so it runs once.
 */
using DG.Tweening;
using UnityEngine;

namespace DreamOffer
{
    public class OfferStartWindowEventPart : StartWindowEventPart
    {
        override protected void TryToShowDialog()
        {
            if (EventItem.IsAvailable() && !_isStarted
                && !ManagerLocator.Get<IDialogManager>().IsDialogueOpened(_window.GetSource().name)
                && !ManagerLocator.Get<IDialogManager>().IsDialogueQueued(_window.GetSource().name))
            {
                if (IapController.Instance.IsInitialized())
                {
                    ShowDialog();
                }
                else
                {
                    IapController.Instance.OnPaymentInitialized += OnPaymentSystemInitialized;
                }
            }
        }

        override protected void ShowDialog()
        {
            EventItem.CompleteFue();
            EventItem.ShowPopup();
        }

        private void OnPaymentSystemInitialized(IapController controller)
        {
            controller.OnPaymentInitialized -= OnPaymentSystemInitialized;
            ShowDialog();
        }
    }
}
