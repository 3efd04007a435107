/*
 * Data classes for shop analytics events. An abstract base holds the fields shared by opening the
 * shop and buying in it, and the three concrete classes each carry their own event-name attribute.
 * Every field is tagged with its parameter name.
 */
namespace AnalyticsDto
{
    public abstract class BaseShopEventDto
    {
        [AnalyticsParameterName("special_offer_available")]
        public bool isSpecialOfferAvailable;
        
        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;
        
        /// <summary>
        /// The array field uses a {0} format slot in its name, unlike the fixed names of the scalar
        /// fields.
        /// </summary>
        [AnalyticsParameterName("segment_{0}")]
        public int[] segments;
        
        [AnalyticsParameterName("is_auto")]
        public bool isAuto;
        
        [AnalyticsParameterName("trigger_source_id")]
        public string triggerSourceId;
        
        [AnalyticsParameterName("trigger_id")]
        public string triggerId;
        
        [AnalyticsParameterName("level_id")]
        public int levelId;
        
        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;
        
        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }

    [AnalyticsEventName("ShopOpen")]
    public class ShopOpenDto : BaseShopEventDto
    {
        /// <summary>
        /// Here the shown-offers list belongs only to the open event, whereas the offer events keep
        /// it in their common base.
        /// </summary>
        [AnalyticsParameterName("offers_showed_{0}")]
        public string[] offersShowed;
    }
    
    /// <summary>
    /// Adds nothing to the base, so it is told apart from ShopOpen only by its event name.
    /// </summary>
    [AnalyticsEventName("ShopOpenMore")]
    public class ShopOpenMoreDto : BaseShopEventDto
    {
    }

    [AnalyticsEventName("ShopPurchase")]
    public class ShopPurchaseDto : BaseShopEventDto
    {
        [AnalyticsParameterName("purchase_name")]
        public string purchaseName;
        
        [AnalyticsParameterName("price")]
        public float price;
        
        /// <summary>
        /// Only the purchase event records whether the full shop was open, next to the base
        /// special-offer flag.
        /// </summary>
        [AnalyticsParameterName("full_shop")]
        public bool isFullShop;
        
        [AnalyticsParameterName("result")]
        public string result;
        
        [AnalyticsParameterName("new_depositor")]
        public bool isNewDepositor;
    }
}
