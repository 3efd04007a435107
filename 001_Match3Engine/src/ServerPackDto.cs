/*
 * Offer pack built from server data that also handles its product's purchase. The product is
 * looked up by key in ProductsStorage on each call, and rewards are built once on demand.
 * LinkSegments turns segment ids into segment objects, which CheckSegments then tests.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using GameDevWare.Serialization;
using UnityEngine;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<ServerPackDto>))]
public class ServerPackDto : IOfferPack, IIapProductHandler
{
    [ExtendedDataMember] public string key;
    [ExtendedDataMember] public string previousKey;
    [ExtendedDataMember] public RewardDataOldFormat[] rewards;
    [ExtendedDataMember] public int percent;
    [ExtendedDataMember] public int priority;
    [ExtendedDataMember] public int position;
    [ExtendedDataMember("segments")] public string[] segmentsIds;

    public int OfferVersion { get; set; }

    private RewardsList _rewardsList;
    
    public IIapProduct GetIapProduct()
    {
        return MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(key);
    }

    public int GetPercent()
    {
        return percent;
    }

    public IIapProduct GetPreviousIapProduct()
    {
        // A null or empty previous key gives no previous product.
        return string.IsNullOrEmpty(previousKey) 
            ? null 
            : MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(previousKey);
    }

    public int GetSkinId()
    {
        return position;
    }

    public RewardsList RewardsList
    {
        get
        {
            // Built once on first access and reused, so the purchase handler and the reward dialog
            // share the same list.
            if (_rewardsList == null)
            {
                _rewardsList = new RewardsList(rewards);
            }

            return _rewardsList;
        }
    }

    public void OnProductStatusChanged(IIapProduct iapProduct, TXN_RESULT result)
    {
    }

    /// <summary>
    /// Grants the rewards, then opens the success dialog, whose callback opens the reward animation
    /// dialog with the same list. It then records the purchase with this pack's OfferVersion,
    /// notifies open windows and tracks the reward movement against the product's history key and
    /// source id.
    /// </summary>
    public void OnProductPurchased(IIapProduct iapProduct, bool sandbox)
    {
        RewardsList.ReceiveAllRewards(RewardSourceType.Purchase);
        
        ReceiveRewardsDialogParams dialogParams = new ReceiveRewardsDialogParams();
        dialogParams.rewardList = RewardsList;
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("SuccessDialog", res => ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("ReceiveRewardAnimationDialog", null, dialogParams), TypeMessage.IAPSuccessful);

        Debug.Log(iapProduct.Key + " buy succes");
        
        MonoSingleton<StorageController>.Instance.IAPHistory.AddNewPurchase(iapProduct, IapController.Instance.SourceParams, OfferVersion);
        
        UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs {eventType = UIEventType.ProductPurchased });
        
        RewardsList.TrackProductMovement(new ProductMovementSource
        {
            action = ProductAction.Transaction,
            triggerId = iapProduct.HistoryKey,
            triggerSourceId = IapController.Instance.SourceParams.sourceId
        });
    }

    private List<IOfferSegment> _segments;
    
    public bool CheckSegments()
    {
        // Null means no segments were linked, so the pack passes; otherwise at least one linked
        // segment must be active, and an empty list left by unmatched ids fails.
        var result = _segments == null || _segments.Any(x => x.IsActive());
        return result;
    }

    public void LinkSegments(System.Collections.Generic.IDictionary<string, IOfferSegment> allSegments)
    {
        // With no ids the list stays null, which CheckSegments treats as unrestricted; ids missing
        // from the table are skipped.
        if (segmentsIds.Length == 0)
            return;

        _segments = new List<IOfferSegment>(segmentsIds.Length);
        for (var i = 0; i < segmentsIds.Length; i++)
        {
            if(allSegments.TryGetValue(segmentsIds[i], out var segment))
                _segments.Add(segment);
        }
    }
}
