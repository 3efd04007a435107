/*
 * Turns game milestones into analytics events. Each public Track method picks an event type and a
 * value, looks up matching settings in the analytics settings asset, and forwards each setting it
 * finds to the Adjust, Facebook and AppsFlyer SDKs. Point events travel as EventSettings, while
 * money thresholds travel as RangeEventSettings. A setting whose token or name is empty for an SDK
 * is not sent to that SDK. Several methods read the StorageController and AnalyticsController
 * singletons, so those must exist before any call.
 */
using Match3Engine;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Core;
using com.adjust.sdk;
using Facebook.Unity;
using static GameManager.Match3Module;
using Assets.Scripts.Meta;

public class GameServerTracker
{
    public void TrackBecomeDepositor()
    {
        TrackAdjustEvent(AdjustAnalyticsSettings.EventType.BecomeDepositor);
    }

    public void TrackBecomeDepositor(int count)
    {
        TrackAdjustEvent(AdjustAnalyticsSettings.EventType.BecomeDepositorX, count);
    }

    public void TrackRetention(int days)
    {
        TrackAdjustEvent(AdjustAnalyticsSettings.EventType.DayXRetention, days);
    }

    /// <summary>
    /// Depositors also report the same level under a second event type, so one level-up can send
    /// two events.
    /// </summary>
    public void TrackLevelReached(int level)
    {
        TrackAdjustEvent(AdjustAnalyticsSettings.EventType.ReachLevelX, level);

        if (MonoSingleton<StorageController>.Instance.IAPHistory.IsDepositor())
        {
            TrackAdjustEvent(AdjustAnalyticsSettings.EventType.ActiveDepositorUpToLevelX, level);
        }
    }

    /// <summary>
    /// Requests settings for every value from just above prevValue up to nextValue, so going from 2
    /// to 5 asks for 3 through 5 and sends one event for each setting returned. The previous value
    /// is not requested again.
    /// </summary>
    public void TrackFriendsInvite(int prevValue, int nextValue)
    {
        var settings = ResourceManager.GetAnalyticsSettings().GetAdjustSettings();
        var eventSettings = settings.GetEventSettingsRange(AdjustAnalyticsSettings.EventType.InvitedXFriends, prevValue + 1, nextValue);
        foreach (var eventSetting in eventSettings)
        {
            TrackAdjustEvent(eventSetting);
        }
    }

    public void TrackDailyEventAchieved()
    {
        TrackAdjustEvent(AdjustAnalyticsSettings.EventType.DailyEventAchieved);
    }

    public void TrackAllFriendsInvited()
    {
        TrackAdjustEvent(AdjustAnalyticsSettings.EventType.AllFriendsInvited);
    }

    /// <summary>
    /// Both totals are passed so the settings can tell which deposit band was newly crossed; a null
    /// result means no new band and nothing is sent.
    /// </summary>
    public void TrackTotalMoneySpentChanged(float prevValue, float newValue)
    {
        TrackAdjustRangeEvent(AdjustAnalyticsSettings.RangeEventType.DepositFromXToY, prevValue, newValue);
    }

    public void TrackRewardedViedoWatched(int views)
    {
        TrackAdjustEvent(AdjustAnalyticsSettings.EventType.RewardedVideoX, views);
    }

    /// <summary>
    /// Reported only on the registration day; on any other day the call does nothing.
    /// </summary>
    public void TrackMilestoneSeconds(int value)
    {
        if (MonoSingleton<StorageController>.Instance.Progress.IsRegistrationDayNow())
            TrackAdjustEvent(AdjustAnalyticsSettings.EventType.MilestoneSecondsOnRD, value);
    }

    public void TrackNewSignIn(int signInCount)
    {
        if (MonoSingleton<StorageController>.Instance.Progress.IsRegistrationDayNow())
            TrackAdjustEvent(AdjustAnalyticsSettings.EventType.SessionsOnInstallDay, signInCount);
    }

    /// <summary>
    /// eventValue defaults to 0 for one-off events. A null lookup means no setting is configured
    /// for this type and value, and nothing is sent.
    /// </summary>
    private void TrackAdjustEvent(AdjustAnalyticsSettings.EventType eventType, int eventValue = 0)
    {
        var settings = ResourceManager.GetAnalyticsSettings().GetAdjustSettings();
        var eventSettings = settings.GetEventSettings(eventType, eventValue);
        if (eventSettings != null)
        {
            TrackAdjustEvent(eventSettings);
        }
    }

    private void TrackAdjustRangeEvent(AdjustAnalyticsSettings.RangeEventType eventType, float prevValue, float newValue)
    {
        var settings = ResourceManager.GetAnalyticsSettings().GetAdjustSettings();
        var eventSettings = settings.CheckForNewRangeEventSettings(eventType, prevValue, newValue);
        if (eventSettings != null)
        {
            TrackAdjustEvent(eventSettings);
        }
    }

    /// <summary>
    /// Each SDK is handled on its own, so an empty Adjust token still lets the Facebook and
    /// AppsFlyer events go out.
    /// </summary>
    private void TrackAdjustEvent(AdjustAnalyticsSettings.EventSettings eventSettings)
    {
        var eventType = eventSettings.type;
        var eventValue = eventSettings.eventValue;
        var adjustToken = string.Empty;

        // The token is read from the androidToken field; an empty one skips the Adjust call.
        adjustToken = eventSettings.androidToken;

        if (!string.IsNullOrEmpty(adjustToken))
        {
            Debug.LogWarningFormat("TRACK ADJUST EVENT {0} {1} {2}", eventType.ToString(), eventValue, adjustToken);
            var adjustEvent = new AdjustEvent(adjustToken);
            Adjust.trackEvent(adjustEvent);
        }

        var fbEventName = eventSettings.fbEventName;
        if (!string.IsNullOrEmpty(fbEventName))
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                Debug.LogWarningFormat("TRACK FB EVENT {0}; VALUE: {1}; EVENT NAME: {2}; CONTENT ID: {3}", eventType.ToString(), eventValue, fbEventName, eventSettings.fbContentId);
            }
            
            // Facebook receives only the event name; the value and content id appear only in the
            // debug log.
            Facebook.Unity.FB.LogAppEvent(fbEventName);
        }

        var afEventName = eventSettings.afEventName;
        if (!string.IsNullOrEmpty(afEventName))
        {
            // When the AppsFlyer wrapper is null, the event is dropped for that SDK only.
            var appsFlyerSdk = MonoSingleton<AnalyticsController>.Instance.AppsFlyerAnalytics;
            if (appsFlyerSdk != null)
            {
                appsFlyerSdk.TrackCustomEvent(afEventName, eventValue.ToString());
            }
        }
    }
    /// <summary>
    /// Range events carry no value: Facebook gets the current default match-3 level as its Level
    /// parameter, and AppsFlyer gets an empty value string.
    /// </summary>
    private void TrackAdjustEvent(AdjustAnalyticsSettings.RangeEventSettings eventSettings)
    {
        var eventType = eventSettings.type;
        var fbEventName = eventSettings.fbEventName;
        if (!string.IsNullOrEmpty(fbEventName))
        {
            var fbEventParams = new Dictionary<string, object>();
            fbEventParams.Add(AppEventParameterName.Level, Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level());

            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                Debug.LogWarningFormat("TRACK FB EVENT {0} {1}", eventType.ToString(), fbEventName);
            }

            Facebook.Unity.FB.LogAppEvent(fbEventName, parameters: fbEventParams);
        }

        var afEventName = eventSettings.afEventName;
        if (!string.IsNullOrEmpty(afEventName))
        {
            var appsFlyerSdk = MonoSingleton<AnalyticsController>.Instance.AppsFlyerAnalytics;
            if (appsFlyerSdk != null)
            {
                appsFlyerSdk.TrackCustomEvent(afEventName, string.Empty);
            }
        }
    }

    /// <summary>
    /// Maps an event type to a Facebook standard event name. ReachLevelX becomes tutorial
    /// completion only when its configured name is complete_tutorial; any type not listed returns
    /// null.
    /// </summary>
    string GetAppEventNameByAdjustEventType(AdjustAnalyticsSettings.EventSettings eventSettings)
    {
        switch (eventSettings.type)
        {
            case AdjustAnalyticsSettings.EventType.BecomeDepositorX:
                return AppEventName.InitiatedCheckout;
            case AdjustAnalyticsSettings.EventType.ReachLevelX:
                if ("complete_tutorial".Equals(eventSettings.fbEventName))
                {
                    return AppEventName.TutorialCompletion;
                }
                else
                {
                    return AppEventName.LevelAchieved;
                }
            case AdjustAnalyticsSettings.EventType.DayXRetention:
            case AdjustAnalyticsSettings.EventType.SessionsOnInstallDay:
                return AppEventName.UnlockedAchievement;
            case AdjustAnalyticsSettings.EventType.RewardedVideoX:
                return AppEventName.ViewedContent;
            case AdjustAnalyticsSettings.EventType.InvitedXFriends:
                return AppEventName.Rate;
        }
        return null;
    }

    /// <summary>
    /// Builds a JSON object with two integer fields, reason and level.
    /// </summary>
    private JSONObject GetTrackEventPostData(int reason, int userLevel)
    {
        var data = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("reason", reason);
        data.AddField("level", userLevel);
        return data;
    }
}
