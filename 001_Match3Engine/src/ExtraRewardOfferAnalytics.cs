/*
 * Sends two custom DevToDev analytics events for an extra-reward offer: one when the offer shows
 * up and one for each purchase result. Both handlers build a DTO, fill the shared fields through
 * FillBaseParams, and pass the DTO to DevToDevSystem.Instance.Custom. The shared fields come from
 * the controller's offer and offer event, plus game-wide state such as the Match3 level, deposit
 * history and bundle version. A purchase is reported only when _txnResultSettings has an entry for
 * its TXN_RESULT.
 */
using UnityEngine;
using Assets.Scripts.Core;
using ExtraRewardsOffers;

[CreateAssetMenu(
    fileName = "ExtraRewardOfferAnalytics",
    menuName = "Scriptable Objects/Analytics/ExtraRewardOfferAnalytics"
)]
public class ExtraRewardOfferAnalytics : ScriptableObject, IExtraRewardOfferAnalytics, IEventHandler
{
    #region State

    /// <summary>
    /// Fixed length of the segments array in every event, whatever the offer's own segment count.
    /// </summary>
    [SerializeField]
    private int _segmentsMax;

    /// <summary>
    /// Maps a TXN_RESULT to the string sent as "result" and to whether new-depositor tracking
    /// applies.
    /// </summary>
    [SerializeField]
    private TxnResultAnalyticsSettings _txnResultSettings;

    #endregion

    #region Interface IExtraRewardOfferAnalytics impl

    void IExtraRewardOfferAnalytics.OnOfferShowUp(ExtraRewardOfferController controller)
    {
        var dto = new ExtraRewardOfferShowUpDto();

        FillBaseParams(controller, dto);

        DevToDevSystem.Instance.Custom(dto);
    }

    void IExtraRewardOfferAnalytics.OnOfferPurchase(
        ExtraRewardOfferController controller,
        IExtraRewardOfferProduct product,
        TXN_RESULT result,
        bool isLastPurcase
    )
    {
        var txnResult = _txnResultSettings.GetByResult(result);
        // If no setting exists for this result, no purchase event is sent.
        if (txnResult == null)
        {
            return;
        }

        var dto = new ExtraRewardOfferPurchaseDto();

        FillBaseParams(controller, dto);

        dto.purchaseName = product.Name;
        dto.price = product.Purchase.CurrencyAmount();
        dto.txnResult = txnResult.value;

        // isNewDepositor is true when the IAP history does not yet mark the player as a depositor.
        // isClientDepositor is then set to true, replacing the value FillBaseParams read.
        if (txnResult.trackNewDepositor)
        {
            dto.isNewDepositor = !StorageController.Instance.IAPHistory.IsDepositor();
            dto.isClientDepositor = true;
        }

        DevToDevSystem.Instance.Custom(dto);
    }

    #endregion

    #region Private methods

    private void FillBaseParams(
        ExtraRewardOfferController controller, BaseExtraRewardOfferAnalyticsDto dto
    )
    {
        var offer = controller.Offer;
        var offerEvent = controller.OfferEvent;
        var manager = GameManager.Managers.OfferManagerGetter;

        // Example with _segmentsMax 4 and offer.Segments {3, 7}: the result is {3, 7, -1, -1}. Any
        // segments past _segmentsMax are dropped.
        dto.segments = new int[_segmentsMax];
        for (var i = 0; i < dto.segments.Length; i++)
        {
            dto.segments[i] = offer.Segments.Length <= i ? -1 : offer.Segments[i];
        }

        dto.offersShowed = new string[offer.Products.Length];
        for (var i = 0; i < offer.Products.Length; i++)
        {
            dto.offersShowed[i] = offer.Products[i].Name;
        }

        dto.customizationName = offerEvent.GetPart<CustomizationExtraRewardPart>()
            .CurrentSkin.id;

        // -1 means the event is not timed. Otherwise the remaining seconds are clamped so they
        // never go below 0.
        dto.timeToEnd = !offerEvent.IsTimedEvent() ?
            -1 : Mathf.Max(offerEvent.GetSecondsLeft(), 0);

        // Without an IconPart, abIcon stays null.
        var iconPart = offerEvent.GetPart<IconPart>();
        if (iconPart != null)
        {
            dto.abIcon = iconPart.GetIconPrefab().name;
        }

        dto.isAuto = controller.IsAutoOpened;
        dto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(
                Match3Engine.Match3Type.Default
            ).GetMatch3Level();
        dto.isClientDepositor = StorageController.Instance.IAPHistory.IsDepositor();
        dto.bundleVersion = ResourceManager.GetGeneralSettings()
            .MajorBundleVersionInt;
    }

    #endregion
}
