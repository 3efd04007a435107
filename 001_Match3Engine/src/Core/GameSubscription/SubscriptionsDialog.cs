/*
 * The subscription's offer (dialog SubscriptionsDialog, UIConstants.DIALOG_SUBSCRIPTION_MAIN), as the
 * promo and the trial's dialog open it: its price, and its accept buys the subscription's product
 * through the store; bought, it closes accepted.
 */
using TMPro;
using UnityEngine;

namespace Core.GameSubscription
{
    public class SubscriptionsDialog : BaseDialog
    {
        [SerializeField] private string _productKey = "subscription_month";
        [SerializeField] private TMP_Text _priceText;

        private IIapProduct Product
        {
            get { return IapController.Instance.ProductsStorage.GetItemByProductKey(_productKey); }
        }

        protected override void OnOpen(params object[] param)
        {
            base.OnOpen(param);
            IIapProduct product = Product;
            _priceText.text = product != null ? string.Format("{0} {1}", product.GetPrice(), product.GetCurrency()) : string.Empty;
        }

        public override void OnAcceptButtonClick()
        {
            IapController.Instance.BuyProductID(Product, (product, result) =>
            {
                if (result == TXN_RESULT.Completed)
                {
                    base.OnAcceptButtonClick();
                }
            });
        }
    }
}
