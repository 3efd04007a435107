/*
 * Builds analytics events for the shop and for offers and sends them. Each public method creates
 * its event object, fills the shared fields from the offer manager, IAP controller, storage and
 * match-3 level, then adds its own fields. The result goes to AnalyticsController.TrackCustom.
 * Purchase events are dropped when the transaction result has no entry in the result settings.
 */
using System;
using System.Collections.Generic;
using AnalyticsDto;
using Assets.Scripts.Core;
using UnityEngine;

[CreateAssetMenu(fileName = "OffersAnalytics", menuName = "Scriptable Objects/Analytics/OffersAnalytics")]
public class OffersAnalytics : ScriptableObject, IOffersAnalytics, IEventHandler
{
    /// <summary>
    /// Fixed number of segment slots written into every event, padded with -1.
    /// </summary>
    [SerializeField] 
    private int _segmentsMax;
    /// <summary>
    /// Fixed number of pack slots in offer events, padded with null.
    /// </summary>
    [SerializeField] 
    private int _offersMax;
    [SerializeField] 
    private TxnResultAnalyticsSettings _txnResultSettings;
    
    public void OnBankOpen(IOfferPack[] packs)
    {
        ShopOpenDto dto = new ShopOpenDto();
        FillBaseShopParams(dto);
        dto.offersShowed = new string[packs.Length];
        for (int i = 0; i < packs.Length; i++)
        {
            // One entry per shown pack; a null pack gives a null entry.
            dto.offersShowed[i] = packs[i] != null ? packs[i].GetIapProduct().HistoryKey : null; 
        }
        
        AnalyticsController.Instance.TrackCustom(dto);
    }
    
    public void OnBankOpenMore()
    {
        ShopOpenMoreDto dto = new ShopOpenMoreDto();
        FillBaseShopParams(dto);
        
        AnalyticsController.Instance.TrackCustom(dto);
    }

    public void OnBankPurchase(IIapProduct product, TXN_RESULT result, bool isFullBankView)
    {
        ShopPurchaseDto dto = new ShopPurchaseDto();
        TxnResultAnalyticsSettings.TxnResult res = _txnResultSettings.GetByResult(result);
        // A result with no configured entry sends no event.
        if (res == null) return;

        FillBaseShopParams(dto);
        dto.purchaseName = product.HistoryKey;
        dto.price = product.PriceUsd;
        dto.isFullShop = isFullBankView;
        dto.result = res.value;

        // Set after FillBaseShopParams, so it overrides the depositor flag filled there.
        // isNewDepositor is true when the history shows no deposit yet, and the client is reported
        // as a depositor either way.
        if (res.trackNewDepositor)
        {
            dto.isNewDepositor = !StorageController.Instance.IAPHistory.IsDepositor();
            dto.isClientDepositor = true;
        }
        
        AnalyticsController.Instance.TrackCustom(dto);
    }

    public void OnOfferShowUp(IOffer offer)
    {
        OfferShowUpDto dto = new OfferShowUpDto();
        FillBaseOfferParams(dto, offer);

        AnalyticsController.Instance.TrackCustom(dto);
    }

    public void OnOfferPurchase(IIapProduct product, TXN_RESULT result, IOffer offer)
    {
        OfferPurchaseDto dto = new OfferPurchaseDto();
        TxnResultAnalyticsSettings.TxnResult res = _txnResultSettings.GetByResult(result);
        if (res == null) return;

        FillBaseOfferParams(dto, offer);
        dto.purchaseName = product.HistoryKey;
        dto.price = product.PriceUsd;
        dto.result = res.value;

        if (res.trackNewDepositor)
        {
            dto.isNewDepositor = !StorageController.Instance.IAPHistory.IsDepositor();
            dto.isClientDepositor = true;
        }
        
        AnalyticsController.Instance.TrackCustom(dto);
    }

    private void FillBaseShopParams(BaseShopEventDto dto)
    {
        IOfferManager offerManager = GameManager.Managers.OfferManagerGetter;
        dto.isSpecialOfferAvailable = offerManager.GetOfferByPlacement(offerManager.GetMainScenePlacement()) != null;
        // Shop events carry no timer, so -1 is sent.
        dto.timeToEnd = -1;
        
        int i = 0;
        dto.segments = new int[_segmentsMax];
        using (IEnumerator<string> segments = offerManager.GetActiveSegemtns().GetEnumerator())
        {
            // Each slot starts at -1. A segment id that does not parse as an integer keeps -1 but
            // still uses up its slot, and active segments beyond the slot count are not reported.
            // Example: three slots and active ids 12 and abc give 12, -1, -1.
            for (; i < dto.segments.Length; i++)
            {
                dto.segments[i] = -1;
                if (segments.MoveNext() && int.TryParse(segments.Current, out var value))
                {
                    dto.segments[i] = value;
                }
            }
        }

        SourceParameters sourceParams = IapController.Instance.SourceParams;
        // Counts as automatic unless the source id is exactly none; a null source id also counts
        // as automatic.
        dto.isAuto = !"none".Equals(sourceParams.sourceId);
        dto.triggerSourceId = sourceParams.sourceId;
        dto.triggerId = sourceParams.itemId ?? "none";
        dto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
        dto.isClientDepositor = StorageController.Instance.IAPHistory.IsDepositor();
        dto.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
    }

    private void FillBaseOfferParams(BaseOfferEventDto dto, IOffer offer)
    {
        IOfferManager offerManager = GameManager.Managers.OfferManagerGetter;

        int i = 0;
        dto.segments = new int[_segmentsMax];
        
        using (IEnumerator<string> segments = offerManager.GetActiveSegemtns().GetEnumerator())
        {
            for (; i < dto.segments.Length; i++)
            {
                dto.segments[i] = -1;
                if (segments.MoveNext() && int.TryParse(segments.Current, out var value))
                {
                    dto.segments[i] = value;
                }
            }
        }

        dto.offersShowed = new string[_offersMax];
        using (IEnumerator<IOfferPack> packs = offer.GetActivePacks().GetEnumerator())
        {
            // Slots beyond the offer's active packs stay null, and packs beyond the slot count are
            // dropped.
            for (int j = 0; j < dto.offersShowed.Length; j++)
            {
                dto.offersShowed[j] = packs.MoveNext() ? packs.Current.GetIapProduct().HistoryKey : null;
            }
        }
        
        // Untimed offers send -1, and timed ones send the seconds left, floored at 0.
        dto.timeToEnd = offer.IsTimedOffer() ? Mathf.Max(offer.GetSecondsLeft(), 0) : -1;
        // Offer events are always sent as not automatic.
        dto.isAuto = false;
        dto.levelId =
            GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default)
                .GetMatch3Level();
        dto.isClientDepositor = StorageController.Instance.IAPHistory.IsDepositor();
        dto.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
    }
}
