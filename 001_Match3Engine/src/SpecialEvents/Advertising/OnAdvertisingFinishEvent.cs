/*
 * The analytics event of a rewarded ad's show ended (AdvertisingAnalytics.OnAdvertisingShowSuccess and
 * OnAdvertisingShowFailed): the start's parameters, the first reward's kind and amount, and whether the
 * ad was watched to its end.
 */
namespace SpecialEvents.Advertising
{
    [AnalyticsEventName("video_ad_finish")]
    public sealed class OnAdvertisingFinishEvent
    {
        [AnalyticsParameterName("adv_type")] public string provider;
        [AnalyticsParameterName("trigger_source_id")] public string sourceId;
        [AnalyticsParameterName("reward_type")] public string rewardType;
        [AnalyticsParameterName("reward_amount")] public int rewardAmount;
        [AnalyticsParameterName("result")] public bool result;
        [AnalyticsParameterName("level_id")] public int levelId;
        [AnalyticsParameterName("is_client_depositor")] public bool depositor;
        [AnalyticsParameterName("scene")] public string scene;
    }
}
