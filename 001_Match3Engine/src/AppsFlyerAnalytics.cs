/*
 * The game's AppsFlyer analytics (AnalyticsController.AppsFlyerAnalytics): GameServerTracker hands it the
 * custom events of its settings (afEventName), with the event's value, which go to AppsFlyer's SDK.
 */
using System.Collections.Generic;
using AppsFlyerSDK;

public class AppsFlyerAnalytics
{
	public void TrackCustomEvent(string eventName, string value)
	{
		AppsFlyer.sendEvent(eventName, new Dictionary<string, string> { { "value", value } });
	}
}
