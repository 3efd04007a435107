/// <summary>
/// Define the analytics payloads for this event: one for the event start and one for each prize
/// received, with each field tagged with the parameter name it is sent under.
/// </summary>
[AnalyticsEventName("Patrick2020Prize")]
public class PatrickPrizeDto
    {
        [AnalyticsParameterName("prize")]
        public string prize;
        
        [AnalyticsParameterName("prize_type")]
        public string prizeType;
        
        /// <summary>
        /// The event level at which the prize was given is sent under the "trigger" parameter name,
        /// not under a level name.
        /// </summary>
        [AnalyticsParameterName("trigger")]
        public int prizeLevel;
        
        [AnalyticsParameterName("level_id")]
        public int levelId;
        
        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;
        
        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }
[AnalyticsEventName("Patrick2020Start")]
public class PatrickStartDto
    {
        [AnalyticsParameterName("level_id")]
        public int levelId;
        
        [AnalyticsParameterName("is_client_depositor")]
        public bool isClientDepositor;
        
        [AnalyticsParameterName("bundle_ver")]
        public int bundleVersion;
    }
