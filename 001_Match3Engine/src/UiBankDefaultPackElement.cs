/*
 * Reports purchases made from the bank dialog as bank purchases, in place of the generic offer
 * purchase report.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UiBankDefaultPackElement : UiPackElement
{
    public override void OnBuyButtonClick()
    {
        // Read before buying and captured by the callback, so the flag reflects the page at click
        // time.
        bool isFullBankView = ManagerLocator.Get<IDialogManager>().GetDialog<BankDialog>("BankDialog")
                                     .GetCurrentPage() == 1;
        MonoSingleton<IapController>.Instance.BuyProductID(Pack.GetIapProduct(), (product, result) =>
        {
            EventManager.Instance.Call<IOffersAnalytics>(x => x.OnBankPurchase(product, result, isFullBankView));
        });
    }

}
