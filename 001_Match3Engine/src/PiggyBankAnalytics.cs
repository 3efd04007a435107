/*
 * Sends analytics for piggy bank shows and purchases. Both events use FillBasePiggyBankParams,
 * which reads the event's active buy part, its balance and timer, the main-scene offer state, the
 * match-3 level and the depositor status. A purchase whose transaction result is missing from the
 * settings sends nothing.
 */
using AnalyticsDto;
using Assets.Scripts.Core;
using UnityEngine;

[CreateAssetMenu(fileName = "PiggyBankAnalytics", menuName = "Scriptable Objects/Analytics/PiggyBankAnalytics")]
public class PiggyBankAnalytics : ScriptableObject, IPiggyBankAnalytics, IEventHandler
{
    [SerializeField] 
    private TxnResultAnalyticsSettings _txnResultSettings;
    
    public void OnPiggyBankShow(PiggyBankEventItem eventItem, bool isAuto)
    {
        PiggyBankShowDto dto = new PiggyBankShowDto();
        FillBasePiggyBankParams(dto, eventItem, isAuto);
        
        // Uses the same active buy part as the base parameters, and the show event reports whether
        // that part is ready to buy.
        PiggyBankBuyIapEventPart part = eventItem.GetPart<PiggyBankBuyIapEventPart>(x => x.IsActive);
        dto.isAvailable = part.IsReadyToBuy;
        
        AnalyticsController.Instance.TrackCustom(dto);
    }

    public void OnPiggyBankPurchase(IIapProduct product, TXN_RESULT result, PiggyBankEventItem eventItem, bool isAuto)
    {
        PiggyBankPurchaseDto dto = new PiggyBankPurchaseDto();
        TxnResultAnalyticsSettings.TxnResult res = _txnResultSettings.GetByResult(result);
        if (res == null) return;

        FillBasePiggyBankParams(dto, eventItem, isAuto);
        dto.price = product.PriceUsd;
        dto.result = res.value;

        // Overrides the depositor flag set in the base parameters; isNewDepositor is true when the
        // history shows no deposit yet.
        if (res.trackNewDepositor)
        {
            dto.isNewDepositor = !StorageController.Instance.IAPHistory.IsDepositor();
            dto.isClientDepositor = true;
        }
        
        AnalyticsController.Instance.TrackCustom(dto);
    }

    private void FillBasePiggyBankParams(BasePiggyBankDto dto, PiggyBankEventItem eventItem, bool isAuto)
    {
        PiggyBankBuyIapEventPart part = eventItem.GetPart<PiggyBankBuyIapEventPart>(x => x.IsActive);
        dto.type = part.IapProduct.HistoryKey;
        
        IOfferManager offerManager = GameManager.Managers.OfferManagerGetter;
        dto.isSpecialOfferAvailable = offerManager.GetOfferByPlacement(offerManager.GetMainScenePlacement()) != null;
        // Progress is the event item's current balance.
        dto.progress = eventItem.Balance;
        // Sends -1 for untimed events, otherwise the seconds left floored at 0.
        dto.timeToEnd = eventItem.IsTimedEvent() ? Mathf.Max(eventItem.GetSecondsLeft(), 0) : -1;
        dto.isAuto = isAuto;
        dto.levelId =
            GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default)
                .GetMatch3Level();
        dto.isClientDepositor = StorageController.Instance.IAPHistory.IsDepositor();
        dto.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;
    }
}
