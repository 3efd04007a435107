/*
 * Data classes for offer analytics events. An abstract base holds the fields shared by showing and
 * buying an offer, and two concrete classes carry the event-name attributes. The purchase class
 * adds the name, price, result and new-depositor fields. Every public field carries the parameter
 * name it is reported under.
 */
namespace AnalyticsDto
{
    public abstract class BaseOfferEventDto
    {
        /// <summary>
        /// Both array fields use names with a {0} format slot, while every scalar field has a fixed
        /// name.
        /// </summary>
        [AnalyticsParameterName("segment_{0}")]
        public int[] segments;
        
        [AnalyticsParameterName("offers_showed_{0}")]
        public string[] offersShowed;
        
        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;
        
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
    /// Adds no fields, so it differs from the purchase event only by its event name and the fields
    /// that event adds.
    /// </summary>
    [AnalyticsEventName("OfferShowUp")]
    public class OfferShowUpDto : BaseOfferEventDto
    {
    }

    [AnalyticsEventName("OfferPurchase")]
    public class OfferPurchaseDto : BaseOfferEventDto 
    {
        [AnalyticsParameterName("purchase_name")]
        public string purchaseName;

        [AnalyticsParameterName("price")]
        public float price;
        
        [AnalyticsParameterName("result")]
        public string result;

        /// <summary>
        /// Kept beside the inherited isClientDepositor, so a purchase reports both flags under
        /// separate parameter names.
        /// </summary>
        [AnalyticsParameterName("new_depositor")]
        public bool isNewDepositor;
    }
}
