/*
 * Battle pass main dialog that shows the elite pass price and buys the pass as an in-app product.
 * A purchase starts only when the user lacks the pass, none is in progress and there is an
 * internet connection. _isPurchasing stays set until the store reports a failure through
 * OnProductStatusChanged or success through OnProductPurchased. On success the purchase is
 * recorded, the event grants the pass and the window is tracked. The receiving dialog then opens
 * before the queue, and when it closes this dialog opens again; the current instance closes.
 */
using System;
using Assets.Scripts.Core;
using SpecialEvents.Analytics;
using TMPro;
using UnityEngine;
using Object = System.Object;

namespace Halloween2020
{
	public class Halloween2020MainDialog : SpecialEvents.BattlePass.BattlePassMainDialog, IIapProductHandler
	{
        [Header("Battle Pass")]
        [SerializeField] protected TMP_Text _priceText;
        [SerializeField] protected string _receivingDialogName;
        
        /// <summary>
        /// Blocks repeated purchase clicks while a store transaction is open.
        /// </summary>
        protected bool _isPurchasing;

        protected override void OnOpen(Object[] param)
        {
            base.OnOpen(param);

            var product = _specialEvent.GetIapProduct();
            if (product != null)
            {
                _priceText.text = product.GetPrice() + " " + _specialEvent.GetIapProduct().GetCurrency();
            }
        }

        public override void OnPurchaseElitePassClick()
        {
            if (!_specialEvent.IsUserHasElitePass() && !_isPurchasing
                                                    && MonoSingleton<ConnectionController>.Instance.HasInetConnection(true))
            {
                _isPurchasing = true;
                PurchaseElitePass();
            }
        }

        private void PurchaseElitePass()
        {
            var product = _specialEvent.GetIapProduct();
            // The dialog is attached as the product's handler only when the product is
            // initialized.
            if (product.IsProductInitialized())
            {
                product.SetHandler(this);
            }
            MonoSingleton<IapController>.Instance.BuyProductID(product, null);
        }

        public void OnProductStatusChanged(IIapProduct iapProduct, TXN_RESULT result)
        {
            switch (result)
            {
                // Each listed failure result releases the purchase guard; any other result leaves
                // it set.
                case TXN_RESULT.Refused:
                case TXN_RESULT.Canceled:
                case TXN_RESULT.Error:
                case TXN_RESULT.InternalError:
                case TXN_RESULT.ProductUnavailableToPurchase:
                case TXN_RESULT.ProductNotExist:
                case TXN_RESULT.UninitializedStore:
                case TXN_RESULT.Exception:
                    _isPurchasing = false;
                    break;
            }
        }

        public void OnProductPurchased(IIapProduct iapProduct, bool sandbox)
        {
            _isPurchasing = false;
            MonoSingleton<StorageController>.Instance.IAPHistory.AddNewPurchase(iapProduct, MonoSingleton<IapController>.Instance.SourceParams, 0);
            _specialEvent.OnElitePassPurchased();
            analyticsPart.TrackWindow(_openParams?.auto ?? false, BattlePassWindowTrigger.BattlePass, 0);
            ManagerLocator.Get<IDialogManager>().OpenBeforeQueue<BaseDialog>(_receivingDialogName, x =>
            {
                ManagerLocator.Get<IDialogManager>().OpenBeforeQueue<BaseDialog>(nameId, null, _specialEvent);
            }, _specialEvent);
            Close();
        }
    }
}
