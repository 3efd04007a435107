/*
 * Saved purchase record of one product: a purchase count, the latest Unix purchase time and an
 * offer version, written under short keys and merged by AddPurchase.
 */
using GameDevWare.Serialization;
using UnityEngine;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<IAPHistoryItem>))]
public class IAPHistoryItem
{
    [ExtendedDataMember("key")]
    public string ProductKey { get; private set; }

    [ExtendedDataMember("count")]
    public int PurchaseCount { get; private set; }

    [ExtendedDataMember("lasttime")]
    public int LastPurchaseUnixTime { get; private set; }

    [ExtendedDataMember("ov")]
    public int OfferVersion { get; private set; }

    public IAPHistoryItem()
    {
    }

    public IAPHistoryItem(string key, int count, int lasttime, int offerVersion)
    {
        ProductKey = key;
        PurchaseCount = count;
        LastPurchaseUnixTime = lasttime;
        OfferVersion = offerVersion;
    }

    /// <summary>
    /// Counts add up, while time and offer version keep the larger value, so an older purchase
    /// merged late cannot roll them back; for example, time 500 merged into 700 stays 700.
    /// </summary>
    public void AddPurchase(int count, int lastTime, int offerVersion)
    {
        PurchaseCount += count;
        LastPurchaseUnixTime = Mathf.Max(lastTime, LastPurchaseUnixTime);
        OfferVersion = Mathf.Max(OfferVersion, offerVersion);
    }
}
