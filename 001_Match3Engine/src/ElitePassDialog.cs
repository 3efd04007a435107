/*
 * Sells the elite pass of a battle pass event. Opening fills the price label from the event's
 * purchase product. Accept starts a purchase, and the controller reports back through
 * OnProductStatusChanged or OnProductPurchased. While _isPurchasing is set, accept, Close and the
 * escape key do nothing, so the dialog stays open until a failure result or a completed purchase
 * clears the flag.
 */
using Assets.Scripts.Core;
using SpecialEvents.BattlePass;
using TMPro;
using UnityEngine;

public class ElitePassDialog : BaseDialogEventDialog<BattlePassEventItem>, IIapProductHandler
{
    [SerializeField] private TMP_Text _priceText;
    [SerializeField] private string _receivingDialogName;

    private bool _isPurchasing = false;

    protected override void OnOpen(object[] param)
    {
        base.OnOpen(param);

        var completedLevelBeforeEvent = false;
        if (param != null && param.Length > 1)
        {
            // The second open parameter, when present, is cast to bool, so a value of another type
            // throws here.
            completedLevelBeforeEvent = (bool)param[1];
        }

        OpenWindow(_specialEvent);

        IIapProduct product = _specialEvent.GetIapProduct();
        if (product != null)
        {
            _priceText.text = product.GetPrice() + " " + _specialEvent.GetIapProduct().GetCurrency();
        }
    }

    public override void OnAcceptButtonClick()
    {
        if (IsOpened && !_isPurchasing && MonoSingleton<ConnectionController>.Instance.HasInetConnection(true))
        {
            _isPurchasing = true;
            PurchaseElitePass();
        }
    }

    public override void OnDeclineButtonClick()
    {
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_specialEvent.popupName, null, _specialEvent);
        
        base.OnDeclineButtonClick();
    }

    private void PurchaseElitePass()
    {
        IIapProduct product = _specialEvent.GetIapProduct();
        // The dialog registers itself as handler only for an initialized product, but the buy
        // request is sent in both cases.
        if (product.IsProductInitialized())
        {
            product.SetHandler(this);
        }

        IapController.Instance.BuyProductID(product);
    }

    public void OnProductStatusChanged(IIapProduct iapProduct, TXN_RESULT result)
    {
        switch (result)
        {
            case TXN_RESULT.Refused:
            case TXN_RESULT.Canceled:
            case TXN_RESULT.Error:
            case TXN_RESULT.InternalError:
            case TXN_RESULT.ProductUnavailableToPurchase:
            case TXN_RESULT.ProductNotExist:
            case TXN_RESULT.UninitializedStore:
            case TXN_RESULT.Exception:
                // Each listed failure clears the flag so the dialog can be closed or the purchase
                // retried; any other result leaves the flag set.
                _isPurchasing = false;
                var reason = $"{iapProduct.GetPrice()}_{iapProduct.GetCurrency()}";
                break;
        }
    }

    public void OnProductPurchased(IIapProduct iapProduct, bool sandbox)
    {
        StorageController.Instance.IAPHistory.AddNewPurchase(iapProduct, IapController.Instance.SourceParams);
        _specialEvent.OnElitePassPurchased();
        // Cleared before Close, which refuses to close while a purchase is in flight.
        _isPurchasing = false;

        var reason = $"{iapProduct.GetPrice()}_{iapProduct.GetCurrency()}";

        if (!string.IsNullOrEmpty(_receivingDialogName))
        {
            ManagerLocator.Get<IDialogManager>().OpenBeforeQueue<BaseDialog>(_receivingDialogName, null, _specialEvent);
        }
        
        Close();
    }

    public override void Close()
    {
        if (IsOpened && !_isPurchasing)
        {
            base.Close();
        }
    }

    public override void TryCloseWindowByEscapeButton()
    {
        if (IsOpened && !_isPurchasing)
        {
            base.TryCloseWindowByEscapeButton();
        }
    }
}
