/*
 * App Store hooks for the mobile payment system: fixed platform and store names, and the receipt's
 * Payload read through AppStoreReceipt.
 */
using SimpleJSON;
using System;
using UnityEngine;

public class AppStorePaymentSystem : MobileStorePaymentSystem
{
    protected override string GetPayload(string receiptString)
    {
        AppStoreReceipt receipt = null;

        try
        {
            receipt = new AppStoreReceipt(receiptString);
        }
        catch (Exception ex)
        {
            Debug.LogError("TrackIOSPurchase parse receipt error: " + ex);
        }
        // Any exception from the constructor is logged and leaves receipt null, so the method
        // returns null instead of throwing.
        string payload = receipt == null ? null : receipt.Payload;

        return payload;
    }

    protected override string GetPlatformName()
    {
        return "ios";
    }

    protected override string GetStoreName()
    {
        return "AppleAppStore";
    }
}
