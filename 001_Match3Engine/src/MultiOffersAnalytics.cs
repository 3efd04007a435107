/*
 * Builds analytics events for multi offers and sends them to DevToDev. The show-up and purchase
 * events share base fields, which FillBaseParams fills from the event item's current offer, its
 * customization skin part and global game state. The purchase event adds the price, the
 * transaction result and depositor flags. _segmentsMax sets how many segment parameters every
 * event carries.
 */
using System.Linq;

using Assets.Scripts.Core;

using GameManager;

using static GameManager.Match3Module;

using UnityEngine;



[CreateAssetMenu(fileName = "MultiOfferAnalytics", menuName = "Scriptable Objects/Analytics/MultiOfferAnalytics")]

public class MultiOffersAnalytics : ScriptableObject, IMultiOffersAnalytics

{

    /// <summary>
    /// Length of the segments array sent with every event, no matter how many segments the offer
    /// has.
    /// </summary>
    [SerializeField]

    private int _segmentsMax;



    [SerializeField]

    private TxnResultAnalyticsSettings _txnResultSettings;



    void IMultiOffersAnalytics.OnOfferShowUp(MultiOfferEventItem multiOfferEventItem)

    {

        var dto = new MultiOfferShowUpDto();

        FillBaseParams(multiOfferEventItem, dto);

        MonoSingleton<DevToDevSystem>.Instance.Custom(dto);

    }

    void IMultiOffersAnalytics.OnOfferPurchase(MultiOfferEventItem multiOfferEventItem, MultiOfferPack pack, TXN_RESULT result, bool isLastPurchase)

    {

        var @event = _txnResultSettings.GetByResult(result);

        // Transaction results without a configured event entry are not reported.
        if (@event == null) return;



        var dto = new MultiOfferPurchaseDto();



        FillBaseParams(multiOfferEventItem, dto);



        dto.purchaseName = pack.Price.GetPriceName();

        IIapPrice iapPack = pack.Price as IIapPrice;

        // Prices that are not IAP report a USD price of 0.
        dto.price = iapPack == null ? 0 : iapPack.IapProduct.PriceUsd;



        dto.txnResult = @event.value;



        if (result == TXN_RESULT.Validated)

        {

            dto.isCustomizationReceived = isLastPurchase;

        }



        // This runs after FillBaseParams. For a validated IAP purchase, isNewDepositor is true
        // when the history does not yet show a deposit, and isClientDepositor is overwritten to
        // true.
        if(result == TXN_RESULT.Validated)

        {

            if (iapPack != null)

            {

                dto.isNewDepositor = !MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor();

                dto.isClientDepositor = true;

            }

        }



        MonoSingleton<DevToDevSystem>.Instance.Custom(dto);

    }



    private void FillBaseParams(MultiOfferEventItem multiOfferEventItem, BaseMultiOfferAnalyticsDto dto)

    {

        var offerManager = GameManager.Managers.OfferManagerGetter;

        var offer = multiOfferEventItem.CurrentOffer;

        // Expects the event item to have a CustomizationExtraRewardPart with a current skin,
        // because customizationName reads that skin's id.
        var customizationRewardPart = multiOfferEventItem.GetPart<CustomizationExtraRewardPart>();
        var skin = customizationRewardPart.CurrentSkin;

        dto.segments = new int[_segmentsMax];



        for(int i=0; i< dto.segments.Length; i++)

        {

            // Missing or unparsable segments become -1. With _segmentsMax 3 and segments ["5","x"]
            // the result is [5, -1, -1], and segments past _segmentsMax are dropped.
            dto.segments[i] = i >= offer.Segments.Length || !int.TryParse(offer.Segments[i], out int result) ? -1 : result;

        }



        dto.offersShowed = new string[offer.Packs.Length];



        for(int i=0; i<offer.Packs.Length; i++)

        {

            dto.offersShowed[i] = offer.Packs[i].Price.GetPriceName();

        }



        dto.customizationName = skin.id;

        // Untimed events report -1, and timed ones never report less than 0.
        dto.timeToEnd = !multiOfferEventItem.IsTimedEvent() ? -1 : Mathf.Max(multiOfferEventItem.GetSecondsLeft(), 0);

        var iconPart = multiOfferEventItem.GetPart<IconPart>();

        // abIcon stays null when the event has no IconPart.
        if(iconPart != null) {

            dto.abIcon = iconPart.GetIconPrefab().name;
        }

        dto.isAuto = multiOfferEventItem.IsAutoOpened;



        dto.levelId = Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();



        dto.isClientDepositor = MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor();



        dto.bundleVersion = ResourceManager.GetGeneralSettings().MajorBundleVersionInt;

    }

}



/// <summary>
/// Parameter set shared by both multi-offer events. The array fields use the indexed name patterns
/// segment_{0} and offer_showed_{0}.
/// </summary>
public class BaseMultiOfferAnalyticsDto

{

    [AnalyticsParameterName("segment_{0}")]

    public int[] segments;



    [AnalyticsParameterName("offer_showed_{0}")]

    public string[] offersShowed;



    [AnalyticsParameterName("customization_name")]

    public string customizationName;



    [AnalyticsParameterName("time_to_end")]

    public int timeToEnd;



    [AnalyticsParameterName("icon_ab")]

    public string abIcon;



    [AnalyticsParameterName("is_auto")]

    public bool isAuto;



    [AnalyticsParameterName("level_id")]

    public int levelId;



    [AnalyticsParameterName("is_client_depositor")]

    public bool isClientDepositor;



    [AnalyticsParameterName("bundle_ver")]

    public int bundleVersion;

}



[AnalyticsEventName("MultiOfferShowUp")]

public class MultiOfferShowUpDto : BaseMultiOfferAnalyticsDto

{



}



[AnalyticsEventName("MultiOfferPurchase")]

public class MultiOfferPurchaseDto : BaseMultiOfferAnalyticsDto

{

    [AnalyticsParameterName("purchase_name")]

    public string purchaseName;



    [AnalyticsParameterName("price")]

    public float price;



    [AnalyticsParameterName("customzation_get")]

    public bool isCustomizationReceived;



    [AnalyticsParameterName("result")]

    public string txnResult;



    [AnalyticsParameterName("new_depositor")]

    public bool isNewDepositor;

}
