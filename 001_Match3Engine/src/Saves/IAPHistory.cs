/*
 * What the player bought with real money and which offers they saw: one IAPHistoryItem per product
 * (how many times, when last, the offer's version), the deposits' sum, last and largest value in US
 * dollars, the offers viewed, whether the bank's first-time hint was shown, and when the player
 * registered. A product is kept under its HistoryKey, and its price is its PriceUsd; an offer is taken
 * as the store's object: its id is its Id (else Key, Name) and its version its OfferVersion.
 * OnSerialize/OnDeserialize move the lookup tables to and from the saved lists (IAPHistorySerializer).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameDevWare.Serialization;
using WSocket;

[TypeSerializer(typeof(IAPHistorySerializer))]
public class IAPHistory
{
    private readonly Dictionary<string, IAPHistoryItem> _purchases = new Dictionary<string, IAPHistoryItem>();
    private readonly Dictionary<string, IAPHistoryViewedOffer> _viewedOffers = new Dictionary<string, IAPHistoryViewedOffer>();

    [ExtendedDataMember("p", DataMemberSerializationOptions.OmitIfNull)]
    private List<IAPHistoryItem> PurchasesContainer { get; set; }

    [ExtendedDataMember("vo", DataMemberSerializationOptions.OmitIfNull)]
    private List<IAPHistoryViewedOffer> ViewedOffersContainer { get; set; }

    [ExtendedDataMember("bf", DataMemberSerializationOptions.Compact)]
    public bool IsBankFUEShowed { get; set; }

    [ExtendedDataMember("rt", DataMemberSerializationOptions.Compact)]
    public int RegistrationTime { get; set; }

    [ExtendedDataMember("dc", DataMemberSerializationOptions.Compact)]
    public int DepositsCount { get; set; }

    [ExtendedDataMember("ts", DataMemberSerializationOptions.Compact)]
    public float TotalMoneySpent { get; set; }

    [ExtendedDataMember("ld", DataMemberSerializationOptions.Compact)]
    public float LastDepositValue { get; set; }

    [ExtendedDataMember("md", DataMemberSerializationOptions.Compact)]
    public float MaxDepositValue { get; set; }

    public IEnumerable<IAPHistoryItem> Purchases
    {
        get { return _purchases.Values; }
    }

    public bool IsDepositor()
    {
        return DepositsCount > 0 || _purchases.Count > 0;
    }

    public void AddNewPurchase(IIapProduct iapProduct, SourceParameters sourceParams = default(SourceParameters), int offerVersion = 0)
    {
        var key = ProductKey(iapProduct);
        if (string.IsNullOrEmpty(key))
            return;
        var now = DateTimeUtils.GetCurrentTime();
        IAPHistoryItem item;
        if (_purchases.TryGetValue(key, out item))
            item.AddPurchase(1, now, offerVersion);
        else
            _purchases.Add(key, new IAPHistoryItem(key, 1, now, offerVersion));
        var price = iapProduct.PriceUsd;
        DepositsCount++;
        TotalMoneySpent += price;
        LastDepositValue = price;
        MaxDepositValue = Math.Max(MaxDepositValue, price);
    }

    public bool IsProductPurchased(IIapProduct iapProduct)
    {
        var key = ProductKey(iapProduct);
        return key != null && _purchases.ContainsKey(key);
    }

    // Whether the product was bought under that version of its offer (or a later one).
    public bool IsProductPurchased(IIapProduct iapProduct, int offerVersion)
    {
        var key = ProductKey(iapProduct);
        IAPHistoryItem item;
        return key != null && _purchases.TryGetValue(key, out item) && item.OfferVersion >= offerVersion;
    }

    public int GetPurchaseCount(IIapProduct iapProduct)
    {
        var key = ProductKey(iapProduct);
        IAPHistoryItem item;
        return key != null && _purchases.TryGetValue(key, out item) ? item.PurchaseCount : 0;
    }

    public void AddOfferView(object offer)
    {
        var id = OfferId(offer);
        if (string.IsNullOrEmpty(id))
            return;
        var version = SaveReflection.Read(offer, 0, "OfferVersion", "Version");
        IAPHistoryViewedOffer viewed;
        if (_viewedOffers.TryGetValue(id, out viewed))
            viewed.OfferVersion = Math.Max(viewed.OfferVersion, version);
        else
            _viewedOffers.Add(id, new IAPHistoryViewedOffer(id, version));
    }

    public bool IsOfferViewed(object offer)
    {
        var id = OfferId(offer);
        IAPHistoryViewedOffer viewed;
        return id != null && _viewedOffers.TryGetValue(id, out viewed) &&
               viewed.OfferVersion >= SaveReflection.Read(offer, 0, "OfferVersion", "Version");
    }

    public int GetDaysFromRegistration()
    {
        if (RegistrationTime <= 0)
            return 0;
        return Math.Max(0, (DateTimeUtils.GetCurrentTime() - RegistrationTime) / DateTimeUtils.SECONDS_IN_DAY);
    }

    // Days since the last purchase; for a player who never bought anything, since registration.
    public int GetDaysWithoutPurchase()
    {
        var last = _purchases.Count == 0 ? 0 : _purchases.Values.Max(x => x.LastPurchaseUnixTime);
        if (last <= 0)
            return GetDaysFromRegistration();
        return Math.Max(0, (DateTimeUtils.GetCurrentTime() - last) / DateTimeUtils.SECONDS_IN_DAY);
    }

    public int GetTotalMoneySpentCeil()
    {
        return (int)Math.Ceiling(TotalMoneySpent);
    }

    public float GetAverageDepositValue()
    {
        return DepositsCount == 0 ? 0f : TotalMoneySpent / DepositsCount;
    }

    public void OnSerialize()
    {
        PurchasesContainer = _purchases.Values.ToList();
        ViewedOffersContainer = _viewedOffers.Values.ToList();
    }

    public void OnDeserialize()
    {
        _purchases.Clear();
        foreach (var item in PurchasesContainer ?? new List<IAPHistoryItem>())
        {
            if (item != null && !string.IsNullOrEmpty(item.ProductKey))
                _purchases[item.ProductKey] = item;
        }
        _viewedOffers.Clear();
        foreach (var offer in ViewedOffersContainer ?? new List<IAPHistoryViewedOffer>())
        {
            if (offer != null && !string.IsNullOrEmpty(offer.Id))
                _viewedOffers[offer.Id] = offer;
        }
    }

    private static string ProductKey(IIapProduct iapProduct)
    {
        return iapProduct == null ? null : iapProduct.HistoryKey;
    }

    private static string OfferId(object offer)
    {
        var id = offer as string;
        return id ?? SaveReflection.Read<string>(offer, null, "Id", "id", "Key", "Name");
    }
}
