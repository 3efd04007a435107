/*
 * The analytics event of a rewarded ad's show asked for (AdvertisingAnalytics.OnAdvertisingShow): its
 * provider and source, the player's level, whether he has paid, and the scene; the parameters named as
 * those of the ad's other events beside it.
 */
namespace SpecialEvents.Advertising
{
    [AnalyticsEventName("video_ad_start")]
    public sealed class OnAdvertisingStartEvent
    {
        [AnalyticsParameterName("adv_type")] public string provider;
        [AnalyticsParameterName("trigger_source_id")] public string sourceId;
        [AnalyticsParameterName("level_id")] public int levelId;
        [AnalyticsParameterName("is_client_depositor")] public bool depositor;
        [AnalyticsParameterName("scene")] public string scene;
    }
}
