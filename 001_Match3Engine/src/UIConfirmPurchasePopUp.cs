/*
 * Confirms buying a shop element with coins or stars. SetData shows the element's sprite and
 * builds the purchase callback. PurchaseElement then either starts a fast purchase with that
 * callback and closes, or opens the bank offers when money is short.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIConfirmPurchasePopUp : UIPopupWindow
{
    [SerializeField] private Image _lotImage;
    private ShopElement _shopElement;
    private bool _buyByCoins;

    private Action targetReachedCallback;

    #region Methods

    /// <summary>
    /// Must run before PurchaseElement. The callback captures the shopElement parameter, so it
    /// still works after CloseWindow clears the field.
    /// </summary>
    public void SetData(ShopElement shopElement, bool bycoins)
    {
        _lotImage.sprite = shopElement.Sprite;

        _shopElement = shopElement;
        _buyByCoins = bycoins;

        // Coins buy through MyShop and log analytics with source "collections". Otherwise stars
        // are spent. Either way the element is unlocked.
        targetReachedCallback = () => {
            if (_buyByCoins)
            {
                GameController.Instance.MyShop.BuyByCoins(shopElement);
                if (AnalyticsController.HasInstance)
                {
                    SourceParameters sourceParams = new SourceParameters {sourceId = "collections", sourceTypeId = "none"};
                    AnalyticsController.Instance.TrackCustomizeLocation(shopElement, sourceParams, (int)shopElement.CostCoins);
                }
            }
            else
            {
                GameController.Instance.MyShop.BuyByStars(shopElement);
            }

            GameController.Instance.MyShop.UnlockElement(shopElement);
        };
    }

    public void PurchaseElement()
    {
        if (GameController.Instance.MyShop.HasEnoughtMoney(_shopElement))
        {
            _shopElement.OnFastPurchase(false, targetReachedCallback);
            CloseWindow();
        }
        else
        {
            GameController.Instance.MyShop.ShowBankOffersPopUp(_shopElement, true);
        }
    }

    /// <summary>
    /// Clears the element so a later PurchaseElement cannot reuse it without a new SetData.
    /// </summary>
    public override void CloseWindow()
    {
        _shopElement = null;
        base.CloseWindow();
    }

    #endregion
}
