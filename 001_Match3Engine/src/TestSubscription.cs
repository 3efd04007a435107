/*
 * Debug screen for buying a subscription. A full-width button looks up the current product of the
 * first subscription part among the special events and buys it through the IAP controller. Each
 * step and result is appended to a text log, which is shown below the button and written to the
 * Unity log. After a purchase of a mobile product, the callback reads that product's subscription
 * info and appends each of its fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using System.Linq;

public class TestSubscription : MonoBehaviour
{
    private string _debug;

    private void Awake()
    {
        // The log is only ever appended to, so the shown text grows for as long as the screen
        // lives.
        _debug = $"...{System.Environment.NewLine}";
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, Screen.width, 50), "Test Subscription"))
        {
            Subscribe();
            
        }
        // The label fills the area below the 50-pixel button row.
        GUI.Label(new Rect(0, 51, Screen.width, Screen.height - 50), _debug);
    }

    private void Subscribe()
    {
        string key = GetProductKey();
        IIapProduct opProduct = MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(key);
        // When the storage returns no product, the attempt is only logged.
        if (opProduct != null)
        {
            _debug += $"Subscribe {key}{System.Environment.NewLine}";
            MonoSingleton<IapController>.Instance.BuyProductID(opProduct, BuyCallback);
        }
        else
        {
            _debug += $"Product not found! {key}{System.Environment.NewLine}";
            Debug.LogFormat("[Subscription]::: {0}", _debug);
        }
    }

    private string GetProductKey()
    {
        string key = string.Empty;
        bool weHaveOne = false;

        List<SubscriptionPart> subscriptionOffers = MonoSingleton<GameController>.Instance.SpecialEvents.GetParts<SubscriptionPart>().ToList();
        // The body runs at most once: after the first pass the step sets weHaveOne to true and the
        // loop stops, so only the first part's key is taken; with no parts the key stays empty.
        for (int i = 0; i < subscriptionOffers.Count && !weHaveOne; weHaveOne = !weHaveOne, ++i)
        {
            key = subscriptionOffers[i].idProductCurrent;
        }

        return key;
    }

    private void BuyCallback(IIapProduct opProduct, TXN_RESULT opResult)
    {
        _debug += $"Result {opResult.ToString()}{System.Environment.NewLine}";
        // A null or non-mobile product takes the else branch and only logs a hint.
        var mobileProduct = opProduct as IAPMobileProduct;
        if (mobileProduct != null)
        {
            var subscriptionInfo = new SubscriptionInfo(mobileProduct.MobileKey);
            _debug += $"product id is: {subscriptionInfo.getProductId()}{System.Environment.NewLine}";
            _debug += $"purchase date is: {subscriptionInfo.getPurchaseDate()}{System.Environment.NewLine}";
            _debug += $"subscribed: {subscriptionInfo.isSubscribed()}{System.Environment.NewLine}";
            _debug += $"subscription next billing date is: {subscriptionInfo.getExpireDate()}{System.Environment.NewLine}";
            _debug += $"product is auto renewing? {subscriptionInfo.isAutoRenewing()}{System.Environment.NewLine}";
            _debug += $"is expired?  {subscriptionInfo.isExpired()}{System.Environment.NewLine}";
            _debug += $"subscription remaining valid time until next billing date is: {subscriptionInfo.getRemainingTime()}{System.Environment.NewLine}";
            _debug += $"is this product in introductory price period? {subscriptionInfo.isIntroductoryPricePeriod()}{System.Environment.NewLine}";
            _debug += $"the product introductory localized price is: {subscriptionInfo.getIntroductoryPrice()}{System.Environment.NewLine}";
            _debug += $"the product introductory price period is: {subscriptionInfo.getIntroductoryPricePeriod()}{System.Environment.NewLine}";
            _debug += $"the number of product introductory price period cycles is: {subscriptionInfo.getIntroductoryPricePeriodCycles()}{System.Environment.NewLine}";
        }
        else
        {
            _debug += $"Use MobilePlatform!{System.Environment.NewLine}";
        }
        Debug.LogFormat("[Subscription]::: {0}", _debug);
    }
}
