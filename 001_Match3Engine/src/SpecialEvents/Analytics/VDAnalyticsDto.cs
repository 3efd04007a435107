/*
 * Plain data classes, one per analytics event, each tagged with the event name it is sent under
 * and with a parameter key for every field. VDAnalyticsImpl fills a fresh instance per call and
 * passes it to the analytics system. The attributes carry the keys, and the C# field names can
 * differ from them. Most classes repeat level_id, is_client_depositor and bundle_ver, which the
 * sender reads from game state rather than taking from its callers.
 */
namespace SpecialEvents.Analytics {

    // VD Start
    [AnalyticsEventName("ValentineStart")]
    public class VDStartDto {
        [AnalyticsParameterName("level_id")]
        public int levelId;

        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;

        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }

    // VD FUE
    [AnalyticsEventName("ValentineFUE")]
    public class VDFUEDto {
        [AnalyticsParameterName("level_id")]
        public int levelId;

        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;

        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }

    // VD Prize
    [AnalyticsEventName("ValentinePrize")]
    public class VDPrizeDto {
        [AnalyticsParameterName("prize")]
        public string prize;

        [AnalyticsParameterName("prize_type")]
        public string prizeType;

        // One of tiers
        [AnalyticsParameterName("tier")]
        public string tier;

        [AnalyticsParameterName("level_id_event")]
        public int levelIdEvent;

        [AnalyticsParameterName("level_id")]
        public int levelId;

        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;

        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }

    // VD X2 Reward Activation
    [AnalyticsEventName("ValentineX2Activation")]
    public class VDX2ActivationDto {
        /// <summary>
        /// Sent under time_till_end even though the field is named x2EndTime; OnVDX2Activate copies
        /// its argument here unchanged.
        /// </summary>
        [AnalyticsParameterName("time_till_end")]
        public int x2EndTime;

        [AnalyticsParameterName("level_id_event")]
        public int levelIdEvent;

        /// <summary>
        /// This key is spelled sourceId, not in snake case like the other keys, and it is sent
        /// exactly as written.
        /// </summary>
        [AnalyticsParameterName("sourceId")]
        public string sourceId;

        [AnalyticsParameterName("level_id")]
        public int levelId;

        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;

        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }

    // VD Elite Pass Show Up
    [AnalyticsEventName("ValentineBattlePassShowUp")]
    public class VDElitePassShowDto
    {
        /// <summary>
        /// Filled by GetUserSegments with only those active segment ids that parse as integers, so
        /// it can be an empty array.
        /// </summary>
        [AnalyticsParameterName("segments")]
        public int[] segments;

        /// <summary>
        /// An int rather than a bool; OnVDElitePassShow passes its argument through, so the caller
        /// chooses the values.
        /// </summary>
        [AnalyticsParameterName("is_auto")]
        public int isAuto;

        [AnalyticsParameterName("level_id")]
        public int levelId;

        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;

        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }

    // VD Elite Pass Purchase
    [AnalyticsEventName("ValentineBattlePassPurchase")]
    public class VDElitePassPurchaseDto
    {
        /// <summary>
        /// The same segment list as the show event, built by the same helper.
        /// </summary>
        [AnalyticsParameterName("segments")]
        public int[] segments;

        [AnalyticsParameterName("price")]
        public string price;

        [AnalyticsParameterName("result")]
        public string result;

        /// <summary>
        /// This class has no is_client_depositor field, so the purchase event carries level and
        /// bundle version but no depositor flag.
        /// </summary>
        [AnalyticsParameterName("level_id")]
        public int levelId;

        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }
}
