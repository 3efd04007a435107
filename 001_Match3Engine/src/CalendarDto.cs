/// <summary>
/// Analytics payload for the event named Calendar. Each field is reported under the parameter name
/// given in its attribute, so the attribute text, not the field name, is what arrives in analytics.
/// </summary>
[AnalyticsEventName("Calendar")]
public class CalendarDto
{
	[AnalyticsParameterName("is_auto")]
	public bool isAuto;
	[AnalyticsParameterName("DailyBonus_Progress")]
	public int dailyBonusProgress;
	[AnalyticsParameterName("Notifications")]
	public bool isNotificationsEnabled;
	[AnalyticsParameterName("Subscriber")]
	public bool isSubscriber;
	[AnalyticsParameterName("IsDepositorClient")]
	public bool isDepositor;
	[AnalyticsParameterName("LevelID")]
	public int levelId;
	[AnalyticsParameterName("DailyBonus_Get")]
	public bool isDailyBonusOpened;
	[AnalyticsParameterName("SubscribeInfo")]
	public bool isSubscriptionOpened;
}
