/*
 * Analytics payloads for piggy bank events. The base class carries the shared parameters and each
 * subclass adds the fields for one event. The AnalyticsParameterName and AnalyticsEventName
 * attributes give the names that fields and events are reported under, and PiggyBankAnalytics
 * fills these objects before handing them to the analytics controller.
 */
namespace AnalyticsDto
{
    public class BasePiggyBankDto
    {
        [AnalyticsParameterName("type")]
        public string type;
        [AnalyticsParameterName("special_offer_available")]
        public bool isSpecialOfferAvailable;
        [AnalyticsParameterName("progress")]
        public int progress;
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

    [AnalyticsEventName("PiggyBankShow")]
    public class PiggyBankShowDto : BasePiggyBankDto
    {
        [AnalyticsParameterName("is_avaliable")]
        public bool isAvailable;
    }

    [AnalyticsEventName("PiggyBankPurchase")]
    public class PiggyBankPurchaseDto : BasePiggyBankDto
    {
        [AnalyticsParameterName("price")]
        public float price;
        [AnalyticsParameterName("result")]
        public string result;
        [AnalyticsParameterName("new_depositor")]
        public bool isNewDepositor;
    }
}
