/*
 * Offer pack configured in the editor that also handles its product's purchase. It has no discount
 * percent and an offer version of 0. A purchase grants the rewards, shows the success and reward
 * dialogs, records the purchase and notifies open windows.
 */
using Assets.Scripts.Core;
using UnityEngine;

[CreateAssetMenu(fileName = "StaticOfferPack", menuName = "Offers/StaticOfferPack")]
public class StaticOfferPack : ScriptableObject, IOfferPack, IIapProductHandler
{
    [SerializeField] 
    private string _key;
    [SerializeField] 
    private string _previousProductKey;
    [SerializeField] 
    private RewardData[] _rewardsData;
    [SerializeField]
    private int _skinId;

    private RewardsList _rewardsList;
    
    public IIapProduct GetIapProduct()
    {
        // The product is looked up in ProductsStorage on each call rather than stored.
        return MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(_key);
    }

    public int GetPercent()
    {
        return 0;
    }

    public IIapProduct GetPreviousIapProduct()
    {
        return MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(_previousProductKey);
    }

    public int GetSkinId()
    {
        return _skinId;
    }
    
    public RewardsList RewardsList
    {
        get
        {
            if (_rewardsList == null)
            {
                // Built once on first access, so the rewards granted and the rewards shown in the
                // dialog come from the same list.
                _rewardsList = new RewardsList(_rewardsData);
            }

            return _rewardsList;
        }
    }

    public int OfferVersion => 0;

    public void OnProductStatusChanged(IIapProduct iapProduct, TXN_RESULT result)
    {
    }

    public void OnProductPurchased(IIapProduct iapProduct, bool sandbox)
    {
        // Rewards are granted before any dialog opens, and the success dialog's callback then
        // opens the reward animation dialog with the same reward list.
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
}
