/*
 * Dialog that shows the coin reward for linking an account and opens the account overlay. Opening
 * the dialog fills the reward text. A click shows the overlay only when there is an internet
 * connection and DorberoId is initialized. Either the close handler or the error handler removes
 * both subscriptions. Closing also runs the accept action and refreshes the text. For a registered
 * account it records the login and adds coins while WhaleConnectRewardReceived is false, then
 * refreshes the event icons.
 */
using UnityEngine;
using Assets.Scripts.Core;
using TMPro;
using BackOfficeSDK;

public class DorberoIdDialog : BaseDialogEventDialog<SpecialEventItem>
{
    [SerializeField]
    private TMP_Text _whaleConnectRewardText;

    private DorberoIdOverlayManager overlayManager = new DorberoIdOverlayManager();

    private DorberoIdRewardManager rewardManager = new DorberoIdRewardManager();
    protected override void OnOpen(params object[] param)
    {
        base.OnOpen(param);
        UpdateWhaleConnnectButton();
    }

    public void ClickWhaleConnectButton() 
    {
        if (MonoSingleton<ConnectionController>.Instance.HasInetConnection(true) && BackOfficeSDK.DorberoId.IsInitialized)
        {
            if (overlayManager == null)
                overlayManager = new DorberoIdOverlayManager();

            // Each handler removes both subscriptions, so one overlay session attaches a fresh
            // pair.
            overlayManager.OnOverlayClosedEvent += OnWhaleConnectOverlayClosedEventHandler;
            overlayManager.OnOverlayErrorEvent += OnWhaleConnectOverlayErrorEventHandler;
            overlayManager.ShowOverlay();
        }
    }

    private void OnWhaleConnectOverlayErrorEventHandler(string errorMessage)
    {
        overlayManager.OnOverlayClosedEvent -= OnWhaleConnectOverlayClosedEventHandler;
        overlayManager.OnOverlayErrorEvent -= OnWhaleConnectOverlayErrorEventHandler;
    }

    private void OnWhaleConnectOverlayClosedEventHandler(Account account)
    {
        // This runs whatever the overlay returned, including a null or unregistered account.
        OnAcceptButtonClick();
        overlayManager.OnOverlayClosedEvent -= OnWhaleConnectOverlayClosedEventHandler;
        overlayManager.OnOverlayErrorEvent -= OnWhaleConnectOverlayErrorEventHandler;
        UpdateWhaleConnnectButton();

        if (account != null && account.isRegistered)
        {
            MonoSingleton<StorageController>.Instance.Progress.EverLoginWhaleConnect = true;

            if (!MonoSingleton<StorageController>.Instance.Progress.WhaleConnectRewardReceived)
            {
                rewardManager.AddRewardCoins();
            }

            MonoSingleton<UIMainController>.Instance.MainUIDialog.specialEventPlacements.UpdateIcons();
        }
    }

    private void UpdateWhaleConnnectButton() 
    {
        _whaleConnectRewardText.text = rewardManager.GetFormattedCoinsAmount();
    }
}
