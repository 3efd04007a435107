/// <summary>
/// Payloads for the offer analytics events, where each field's attribute gives its parameter name
/// and the two event classes give the event names. The two array fields use names with a {0}
/// placeholder. The purchase event adds product, price, result and depositor fields to the shared
/// base.
/// </summary>
public class BaseExtraRewardOfferAnalyticsDto
{
    /// <summary>
    /// Always _segmentsMax long, with -1 in the unused slots.
    /// </summary>
    [AnalyticsParameterName("segment_{0}")]
    public int[] segments;

    [AnalyticsParameterName("offer_showed_{0}")]
    public string[] offersShowed;

    [AnalyticsParameterName("customization_name")]
    public string customizationName;

    /// <summary>
    /// -1 for events that are not timed.
    /// </summary>
    [AnalyticsParameterName("time_to_end")]
    public int timeToEnd;

    /// <summary>
    /// Null when the offer event has no IconPart.
    /// </summary>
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

/// <summary>
/// Carries only the base fields.
/// </summary>
[AnalyticsEventName("MultiOfferShowUp")]
public class ExtraRewardOfferShowUpDto : BaseExtraRewardOfferAnalyticsDto
{

}

[AnalyticsEventName("MultiOfferPurchase")]
public class ExtraRewardOfferPurchaseDto : BaseExtraRewardOfferAnalyticsDto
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
