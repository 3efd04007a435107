/*
 * Elite pass purchase window. It shows the store price on the buy button, lists icons for shop
 * items in the elite reward packs, and drives the in-app purchase, receiving results through
 * IIapProductHandler. The _isPurchasing flag is set when a purchase starts and cleared on failure
 * results or on success; while it is set, further purchase clicks, Close and the escape key are
 * ignored. On success the purchase is recorded, the event is notified, analytics are sent and a
 * thanks dialog opens, and that dialog's callback reopens the main event dialog.
 */
using System;
using Assets.Scripts.Core;
using Match3Engine;
using SpecialEvents.Analytics;
using UnityEngine;
using UnityEngine.UI;
using VD2020;

namespace VD2020
{
    public class VDElitePassDialog:BaseDialogEventDialog<VDEventItem>, IIapProductHandler
    {
        [SerializeField] private Button _purchaseB;
        [SerializeField] private string _purchaseBTextKey;
        [SerializeField] private string _purchaseBTextSheetTitle;
        [SerializeField] private FormatTextSetter _productTextSetter;
        [SerializeField] private RectTransform _contentRoot;
        [SerializeField] private UIElitePassElement _uiElitePassElementTemplate;
        /// <summary>
        /// True between starting a purchase and receiving its result; gates OnAcceptButtonClick,
        /// Close and escape closing.
        /// </summary>
        private bool _isPurchasing = false;
        

        /// <summary>
        /// The first parameter, when present, replaces the event item. The second is an auto-open
        /// flag, reported to analytics as 1 or 0.
        /// </summary>
        protected override void OnOpen(object[] param)
        {
            if (param.Length > 0)
            {
                _specialEvent = (VDEventItem)param[0];
            }

            bool isAuto = false;
            if (param!=null && param.Length > 1)
            {
                isAuto = (bool) param[1];
            }
            OpenWindow(_specialEvent, null);

            RefreshUI();
            RefreshContent();
            EventManager.Instance.Call<IVDAnalytics>(x =>
            {
                x.OnVDElitePassShow(isAuto ? 1 : 0);
            });
        }

        /// <summary>
        /// The buy button stays visible only when the user lacks the pass and the event has a
        /// product to price; in every other case it is hidden.
        /// </summary>
        private void RefreshUI()
        {
            if (!_specialEvent.IsUserHasElitePass())
            {
                IIapProduct product = _specialEvent.GetIapProduct();
                if (product != null)
                {
                    string title = Language.Get(_purchaseBTextKey, _purchaseBTextSheetTitle);
                    _productTextSetter.SetText(title,product.GetPrice(), product.GetCurrency());
                    return;
                }
            }
            _purchaseB.gameObject.SetActive(false);
        }

        /// <summary>
        /// Adds one icon for each shop entry whose elite reward pack contains a ShopItem reward
        /// with an itemId that MagicBox can resolve. Entries that fail either check add nothing.
        /// </summary>
        private void RefreshContent()
        {
            VDShopData shopData = _specialEvent.ShopData;
            if (shopData != null)
            {
                MagicBoxController controller = GameController.Instance.MagicBox;
                VDShopElement element;
                for (int i = 0; i < shopData.data.Length; i++)
                {
                    element = shopData.data[i];
                    var shopReward = element.eliteRewardPack.rewardsData.Find(x=>x.type == RewardType.ShopItem);
                    if (!string.IsNullOrEmpty(shopReward.itemId))
                    {
                        ShopElement shopElement =  controller.GetShopElementById(shopReward.itemId);
                        if (shopElement != null)
                            Instantiate(_uiElitePassElementTemplate, _contentRoot).SetIcon(shopElement.Sprite);
                    }
                }
            }
        }

        /// <summary>
        /// Requires an open dialog, no purchase in progress and a passing connection check before
        /// setting the flag and starting the purchase.
        /// </summary>
        public override void OnAcceptButtonClick()
        {
            if (IsOpened && !_isPurchasing &&
                MonoSingleton<ConnectionController>.Instance.HasInetConnection(true))
            {
                _isPurchasing =  true;
                PurchaseElitePass();
            }
        }

        /// <summary>
        /// Reopens the main event popup before closing this one, so declining returns the user to
        /// the event.
        /// </summary>
        public override void OnDeclineButtonClick()
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(_specialEvent.popupName, null, _specialEvent);
            base.OnDeclineButtonClick();
        }

        /// <summary>
        /// This dialog is registered as the product's handler only when the product reports itself
        /// initialised; the buy request is sent in either case.
        /// </summary>
        private void PurchaseElitePass()
        {
            IIapProduct iapProduct = _specialEvent.GetIapProduct();
            if (iapProduct.IsProductInitialized())
                iapProduct.SetHandler(this);
            IapController.Instance.BuyProductID(iapProduct);
        }
        /// <summary>
        /// Only the listed failure results clear _isPurchasing and report the failure with the
        /// result name and a price_currency string; any other result leaves the flag set.
        /// </summary>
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
                    _isPurchasing = false;
                    var price = $"{iapProduct.GetPrice()}_{iapProduct.GetCurrency()}";
                    EventManager.Instance.Call<IVDAnalytics>(x=>x.OnVDElitePassPurchase(price, result.ToString()));
                    break;
            }

        }
        
        /// <summary>
        /// _isPurchasing is cleared before Close, otherwise the Close override would refuse to
        /// close.
        /// </summary>
        public void OnProductPurchased(IIapProduct iapProduct, bool sandbox)
        {
            StorageController.Instance.IAPHistory.AddNewPurchase(iapProduct, IapController.Instance.SourceParams);
            
            _specialEvent.OnElitePassPurchased();
            _isPurchasing = false;
            var price = $"{iapProduct.GetPrice()}_{iapProduct.GetCurrency()}";
            EventManager.Instance.Call<IVDAnalytics>(x=>x.OnVDElitePassPurchase(price, "OK"));
            ManagerLocator.Get<IDialogManager>().Open<VDThanksForPurchaseDialog>("VDThanksForPurchaseDialog",
                x =>
                {
                    ManagerLocator.Get<IDialogManager>().Open<BaseDialog>(nameId, null,_specialEvent);
                }, _specialEvent);
            Close();
        }

        /// <summary>
        /// Closing is refused while a purchase is in flight, so the dialog remains open to receive
        /// the result.
        /// </summary>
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
}
