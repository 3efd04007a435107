/*
 * Base product tile that shows a product's coin reward and price, and buys that product on click.
 */
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIProductBase : UIObject<IAPProduct>
{
    public TMP_Text coinsTextElement;
    public TMP_Text priceTextElement; 
    /// <summary>
    /// Uses a space as the group separator, so 12500 coins formatted with N0 read "12 500".
    /// </summary>
    public static readonly NumberFormatInfo PROVIDER = new NumberFormatInfo
    {
        NumberGroupSeparator = " "
    };

    public static readonly string COINS_FORMAT = "N0";
    /// <summary>
    /// Price first, then currency, separated by one space.
    /// </summary>
    public static readonly string PRICE_FORMAT = "{0} {1}";

    protected override void OnOriginSet()
    {
        coinsTextElement.text = Origin.RewardsList.GetCoinsReward().GetAmount().ToString(COINS_FORMAT, PROVIDER);
        priceTextElement.text = string.Format(PRICE_FORMAT, Origin.GetPrice(), Origin.GetCurrency());
    }

    public virtual void OnButtonClick()
    {
        IapController.Instance.BuyProductID(Origin);
    }
}
