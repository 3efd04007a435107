/*
 * Google Play hooks for the mobile payment system: platform and store names, and the receipt
 * Payload read through GoogleReceipt.
 */
using SimpleJSON;
using System;
using UnityEngine;

public class GoogleSStorePaymentSystem : MobileStorePaymentSystem
{
    protected override string GetPayload(string receiptString)
    {
        GoogleReceipt receipt = null;

        try
        {
            receipt = new GoogleReceipt(receiptString);
        }
        catch (Exception ex)
        {
            Debug.LogError("TrackIOSPurchase parse receipt error: " + ex);
        }
        // GoogleReceipt also reads the nested layers, so if reading them throws, null is returned
        // even though the outer Payload was read.
        string payload = receipt == null ? null : receipt.Payload;

        return payload;
    }

    protected override string GetPlatformName()
    {
        return "android";
    }

    protected override string GetStoreName()
    {
        return "GooglePlay";
    }
}
