/*
 * Wraps one Google Mobile Ads rewarded ad behind IRewardedVideoUnit for the advertising layer.
 * Initialize creates and loads the first ad, Cache and Show answer requests, and the SDK event
 * handlers move pending show requests through opened, start, rewarded, end and closed, or through
 * failure. Every load picks its ad unit id by comparing days since registration with a remote
 * "GracePeriod" value, and each close or failure starts a new load. Pending
 * ShowAdvertisingRequests sit in a list that Show appends to and the closed and failed paths
 * empty. Game audio is muted while an ad shows and unmuted on close, failure or when no ad is
 * loaded.
 */
using System;
using Advertising;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Assertions;
using Assets.Scripts.Core;
using Firebase.Crashlytics;
using GoogleMobileAds.Api.Mediation.Vungle;

public class AdmobRewardedVideoUnit : IRewardedVideoUnit
{
    /// <summary>
    /// Placement of the most recent Show request; it is sent with paid-event analytics.
    /// </summary>
    private string _placement;
    /// <summary>
    /// Replaced by each CreateAndLoadRewardedAd call. Cached, Show and several handlers dereference
    /// it, so Initialize must have run before any of them.
    /// </summary>
    private RewardedAd rewardedAd;
    /// <summary>
    /// Ad unit id chosen by the latest load; it is passed to every analytics call.
    /// </summary>
    private string _currencyAdUnitId;
    /// <summary>
    /// Holds "Default" or "Smart" from the latest GetAdUnitId call and is only used for debug
    /// logging.
    /// </summary>
    private string _nameSegment;
    private GeneralSettings settings;
    /// <summary>
    /// Show requests waiting for the current ad's outcome. The closed and failed handlers remove
    /// them, and the other lifecycle handlers only notify them.
    /// </summary>
    private readonly List<ShowAdvertisingRequest> _showAdvertisingRequests;

    /// <summary>
    /// Filled from the ad's response info in the failure and reward handlers, read by analytics and
    /// logging, and reset to empty afterwards so the next event does not report an old adapter or
    /// response.
    /// </summary>
    private string MediationAdapterClassName = string.Empty;
    private string ResponseId = string.Empty;

    public AdmobRewardedVideoUnit(GeneralSettings generalSettings)
    {
        settings = generalSettings;
        _showAdvertisingRequests = new List<ShowAdvertisingRequest>();
    }

    public bool Initialized { get; private set; }

    public string Name
    {
        get { return "AdmobSDK"; }
    }

    public void Initialize()
    {
        if (Initialized)
            return;

        // Flag is false at this point, so the toggle sets it to true.
        Initialized = !Initialized;

        // The user id is set before the first load so Crashlytics keys and logs from ad failures
        // carry it.
        Crashlytics.SetUserId(AppUtils.GetActualUserId());
        CreateAndLoadRewardedAd();
    }

    /// <summary>
    /// Marks Vungle consent as accepted and lists both rewarded unit ids as placements in the
    /// Vungle mediation extras.
    /// </summary>
    public void InitializeVunglrRewardedVideoMediation()
    {
        VungleRewardedVideoMediationExtras extras = new VungleRewardedVideoMediationExtras();
        Vungle.UpdateConsentStatus(VungleConsent.ACCEPTED);
        extras.SetAllPlacements(new [] { "YOUR_ADMOB_REWARDED_UNIT_ID_DEFAULT", "YOUR_ADMOB_REWARDED_UNIT_ID_SMART" });

        AdRequest request = new AdRequest.Builder()
            .AddMediationExtras(extras)
            .Build();
    }

    /// <summary>
    /// Chooses the ad unit by strict comparison. Days 10 with grace period 7 gives Default; days 7
    /// with grace period 7 gives Smart. As a side effect it records the segment name.
    /// </summary>
    private string GetAdUnitId()
    {
        var days = MonoSingleton<StorageController>.Instance.IAPHistory.GetDaysFromRegistration();
        var gracePeriod = MonoSingleton<RemoteConfig>.Instance.GetInt("GracePeriod");

        Debug.Log($"currentDays: {days} > gracePeriod: {gracePeriod}");

        if (days > gracePeriod)
        {
            _nameSegment = "Default";

            return "YOUR_ADMOB_REWARDED_UNIT_ID_DEFAULT";
        }
        else
        {
            _nameSegment = "Smart";

            return "YOUR_ADMOB_REWARDED_UNIT_ID_SMART";
        }
    }


    /// <summary>
    /// Only clears the flag; the loaded ad and its handlers are left as they are.
    /// </summary>
    public void Unitialize()
    {
        if (!Initialized)
            return;

        Initialized = !Initialized;
    }

    #region Handlers
    public void HandleRewardedAdLoaded(object sender, EventArgs args)
    {
        InvokeHelper.Invoke(() =>
        {
            if (ResourceManager.GetGeneralSettings().DebugMode == false)
                return;

            MonoBehaviour.print("HandleRewardedAdLoaded event received");
        });
    }

    /// <summary>
    /// Returned by Capped. It is set on a load failure and when a reward is earned, and reset by
    /// each new load, so Cache reports Capped until the next load starts.
    /// </summary>
    private bool _isAdFailedToLoad = false;

    // Seconds before a failed load is tried again: ads come back later in the session, without a loop of loads while there is no fill.
    private const float ReloadDelayAfterFailedLoad = 30f;

    /// <summary>
    /// Reads response info straight away, while rewardedAd is still the ad that failed. The
    /// deferred block then logs, reports to Crashlytics and analytics, fails every pending show
    /// request, clears the ids and schedules a reload.
    /// </summary>
    public void HandleRewardedAdFailedToLoad(object sender, AdErrorEventArgs args)
    {
        var responseInfo = rewardedAd.GetResponseInfo();

        if (responseInfo != null)
        {
            MediationAdapterClassName = responseInfo.GetMediationAdapterClassName();
            ResponseId = responseInfo.GetResponseId();
        }

        _isAdFailedToLoad = true;

        InvokeHelper.Invoke(() =>
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                MonoBehaviour.print("HandleRewardedAdFailedToLoad event received with message: " + args.Message);
                MonoBehaviour.print("HandleRewardedAdFailedToLoad event received with GetResponseInfo().GetMediationAdapterClassName: " + responseInfo?.GetMediationAdapterClassName());
                MonoBehaviour.print("HandleRewardedAdFailedToLoad event received with GetResponseInfo().GetResponseId(): " + responseInfo?.GetResponseId());
            }

            Crashlytics.SetCustomKey("AdFailedToLoad", args.Message);
            Crashlytics.Log(args.Message);

            EventManager.Instance.Call<IAdvertisingAnalytics>(x =>
            {
                x.OnAdvertisingAdFailedToLoad(Name, _currencyAdUnitId, args.Message, MediationAdapterClassName, ResponseId);
            });

            OnVideoShowFailedHandler(args);
            // Cleared only after analytics has used them.
            MediationAdapterClassName = string.Empty;
            ResponseId = string.Empty;

            // Waits ReloadDelayAfterFailedLoad seconds before the next load instead of retrying
            // immediately.
            InvokeHelper.Invoke(CreateAndLoadRewardedAd, ReloadDelayAfterFailedLoad, false);
        });
    }

    public void HandleRewardedAdOpening(object sender, EventArgs args)
    {
        InvokeHelper.Invoke(() =>
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                MonoBehaviour.print("HandleRewardedAdOpening event received");
            }
        });
    }

    /// <summary>
    /// Defers the paid event through InvokeHelper before it is reported.
    /// </summary>
    public void HandleAdPaidEvent(object sender, AdValueEventArgs args)
    {
        InvokeHelper.Invoke(() =>
        {
            OnAdPaidEvent(sender, args);
        });
    }

    /// <summary>
    /// Reports revenue with the last Show placement and the current ad unit id. The value is logged
    /// as micros with its precision and currency, then the adapter and response ids are cleared.
    /// </summary>
    public void OnAdPaidEvent(object sender, AdValueEventArgs args)
    {
        AdValue adValue = args.AdValue;

        var CurrencyCod = adValue.CurrencyCode;
        var Precision = adValue.Precision;
        var adRevenue = adValue.Value;

        EventManager.Instance.Call<IAdvertisingAnalytics>(x =>
        {
            x.OnAdvertisingAdPaidEvent(Name, _currencyAdUnitId, _placement, adRevenue, Precision.ToString(), CurrencyCod, MediationAdapterClassName, ResponseId);
        });

        var message = "HandleAdPaidEvent received with ad value (in micros): " + adValue.Value + " precision: " + adValue.Precision + " currency: " + adValue.CurrencyCode + " from ad network adapter " + MediationAdapterClassName + "ResponseId: " + ResponseId;

        InvokeHelper.Invoke(() =>
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                MonoBehaviour.print(message);
            }
        });

        Crashlytics.SetCustomKey("AdPaidEvent", message);
        Crashlytics.Log(message);

        MediationAdapterClassName = string.Empty;
        ResponseId = string.Empty;
    }

    /// <summary>
    /// Follows the same path as a load failure, including the same analytics call, but reloads at
    /// once rather than after a delay.
    /// </summary>
    public void HandleRewardedAdFailedToShow(object sender, AdErrorEventArgs args)
    {
        var responseInfo = rewardedAd.GetResponseInfo();

        if (responseInfo != null)
        {
            MediationAdapterClassName = responseInfo.GetMediationAdapterClassName();
            ResponseId = responseInfo.GetResponseId();
        }

        InvokeHelper.Invoke(() =>
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                MonoBehaviour.print("HandleRewardedAdFailedToShow event received with message: " + args.Message);
                MonoBehaviour.print("HandleRewardedAdFailedToShow event received with GetResponseInfo().GetMediationAdapterClassName: " + responseInfo?.GetMediationAdapterClassName());
                MonoBehaviour.print("HandleRewardedAdFailedToShow event received with GetResponseInfo().GetResponseId(): " + responseInfo?.GetResponseId());
            }

            Crashlytics.SetCustomKey("AdFailedToShow", args.Message);
            Crashlytics.Log(args.Message);

            OnVideoShowFailedHandler(args);

            EventManager.Instance.Call<IAdvertisingAnalytics>(x =>
            {
                x.OnAdvertisingAdFailedToLoad(Name, _currencyAdUnitId, args.Message, MediationAdapterClassName, ResponseId);
            });

            // The new load replaces rewardedAd before the ids are cleared.
            CreateAndLoadRewardedAd();
            MediationAdapterClassName = string.Empty;
            ResponseId = string.Empty;
        });
    }

    /// <summary>
    /// Unmutes audio, closes and removes any pending requests, and loads the next ad.
    /// </summary>
    public void HandleRewardedAdClosed(object sender, EventArgs args)
    {
        InvokeHelper.Invoke(() =>
        {
            MonoSingleton<AudioManager>.Instance.Mute(false);
            MonoSingleton<Match3Engine.AudioAssistant>.Instance.Mute(false);

            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                MonoBehaviour.print("HandleRewardedAdClosed event received");
            }

            OnVideoClosedHandler();
            CreateAndLoadRewardedAd();
        });
    }

    /// <summary>
    /// Flags the unit as capped until the next load, logs the adapter details in debug mode, then
    /// defers EarnedReward.
    /// </summary>
    public void HandleUserEarnedReward(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        var responseInfo = rewardedAd.GetResponseInfo();

        if (responseInfo != null)
        {
            MediationAdapterClassName = responseInfo.GetMediationAdapterClassName();
            ResponseId = responseInfo.GetResponseId();
        }

        _isAdFailedToLoad = true;

        InvokeHelper.Invoke(() =>
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                MonoBehaviour.print("Show event received with GetResponseInfo().GetMediationAdapterClassName: " + responseInfo?.GetMediationAdapterClassName());
                MonoBehaviour.print("Show event received with GetResponseInfo().GetResponseId(): " + responseInfo?.GetResponseId());
            }
        });

        InvokeHelper.Invoke(() =>
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                MonoBehaviour.print("HandleRewardedAdRewarded event received for " + amount.ToString() + " " + type);
            }
        });

        InvokeHelper.Invoke(EarnedReward);
    }

    /// <summary>
    /// Sends the full lifecycle to each pending request in this fixed order. The final closed step
    /// removes them all, so the later HandleRewardedAdClosed normally finds the list empty and only
    /// unmutes and reloads.
    /// </summary>
    private void EarnedReward()
    {
        OnVideoOpenedHandler();
        OnVideoStartHandler();
        OnVideoRewardedHandler();
        OnVideoEndHandler();
        OnVideoClosedHandler();
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Capped takes precedence. A capped unit fails with Capped, otherwise a loaded ad succeeds,
    /// and anything else fails with NotAvailable.
    /// </summary>
    public void Cache(CacheAdvertisingRequest request)
    {
        if (!Capped(request.Placement))
        {
            if (Cached(request.Placement))
            {
                request.CacheSucces();
            }
            else
            {
                request.CacheFailed(RewardedVideoError.CacheCode.NotAvailable);
            }
        }
        else
        {
            request.CacheFailed(RewardedVideoError.CacheCode.Capped);
        }
    }

    /// <summary>
    /// The placement is ignored; one ad serves every placement.
    /// </summary>
    public bool Cached(string placement)
    {
        return rewardedAd.IsLoaded();
    }

    public bool Capped(string placement)
    {
        return _isAdFailedToLoad;
    }

    /// <summary>
    /// Mutes audio and queues the request before showing. With no loaded ad it undoes both steps
    /// and fails the request immediately with NoAdsToShow.
    /// </summary>
    public void Show(ShowAdvertisingRequest request)
    {
        MonoSingleton<AudioManager>.Instance.Mute(true);
        MonoSingleton<Match3Engine.AudioAssistant>.Instance.Mute(true);

        _placement = request.Placement;
        _showAdvertisingRequests.Add(request);

        if (rewardedAd.IsLoaded())
        {
            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                MonoBehaviour.print(" Show event received");
            }

            rewardedAd.Show();
        }
        else
        {
            _showAdvertisingRequests.Remove(request);
            MonoSingleton<AudioManager>.Instance.Mute(false);
            MonoSingleton<Match3Engine.AudioAssistant>.Instance.Mute(false);
            request.ShowFailed(RewardedVideoError.ShowCode.NoAdsToShow);
        }
    }
    #endregion

    #region Private
    /// <summary>
    /// Picks the unit id, clears the capped flag, creates a fresh RewardedAd, subscribes all
    /// handlers and starts the load.
    /// </summary>
    private void CreateAndLoadRewardedAd()
    {
        _currencyAdUnitId = GetAdUnitId();

        var isCheat = ResourceManager.GetGeneralSettings().QACheatMode || ResourceManager.GetGeneralSettings().CheatMode;

        if (ResourceManager.GetGeneralSettings().DebugMode)
        {
            if (isCheat)
            {
                MonoBehaviour.print("CreateAndLoadRewardedAd Segment adUnitId: " + _nameSegment);
            }
        }

        // Reset before loading, so Capped is false while the new ad loads.
        _isAdFailedToLoad = false;
        rewardedAd = new RewardedAd(_currencyAdUnitId);
        rewardedAd.OnAdLoaded += HandleRewardedAdLoaded;
        rewardedAd.OnAdFailedToLoad += HandleRewardedAdFailedToLoad;
        rewardedAd.OnAdOpening += HandleRewardedAdOpening;
        rewardedAd.OnAdFailedToShow += HandleRewardedAdFailedToShow;
        rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
        rewardedAd.OnAdClosed += HandleRewardedAdClosed;
        rewardedAd.OnPaidEvent += HandleAdPaidEvent;

        AdRequest request = new AdRequest.Builder().Build();

        rewardedAd.LoadAd(request);
    }

    /// <summary>
    /// Each lifecycle loop walks from the last index to the first. In the closed and failed
    /// handlers this lets RemoveAt(i) run inside the loop without skipping entries.
    /// </summary>
    private void OnVideoOpenedHandler()
    {
        var log = string.Empty;
        for (var i = _showAdvertisingRequests.Count - 1; 0 <= i; i--)
        {
            log += _showAdvertisingRequests[i].Placement;
            _showAdvertisingRequests[i].VideoOpened();
        }
        Log("[AdmobRewardedVideoUnit.OnVideoOpenedHandler]::: {0}.", log);
    }
    /// <summary>
    /// Unmutes audio, notifies each pending request that the video closed, and empties the list.
    /// </summary>
    private void OnVideoClosedHandler()
    {
        MonoSingleton<AudioManager>.Instance.Mute(false);
        MonoSingleton<Match3Engine.AudioAssistant>.Instance.Mute(false);

        var log = string.Empty;
        for (var i = _showAdvertisingRequests.Count - 1; 0 <= i; i--)
        {
            log += _showAdvertisingRequests[i].Placement;
            _showAdvertisingRequests[i].VideoClosed();
            _showAdvertisingRequests.RemoveAt(i);
        }
        Log("[AdmobRewardedVideoUnit.OnVideoClosedHandler]::: {0}.", log);
    }
    private void OnVideoStartHandler()
    {
        var log = string.Empty;
        for (var i = _showAdvertisingRequests.Count - 1; 0 <= i; i--)
        {
            log += _showAdvertisingRequests[i].Placement;
            _showAdvertisingRequests[i].VideoStart();
        }
        Log("[AdmobRewardedVideoUnit.OnVideoStartHandler]::: {0}.", log);
    }
    private void OnVideoEndHandler()
    {
        var log = string.Empty;
        for (var i = _showAdvertisingRequests.Count - 1; 0 <= i; i--)
        {
            log += _showAdvertisingRequests[i].Placement;
            _showAdvertisingRequests[i].VideoEnd();
        }
        Log("[AdmobRewardedVideoUnit.OnVideoEndHandler]::: {0}.", log);
    }
    /// <summary>
    /// Marks every pending request as successfully shown; the requests stay queued until the closed
    /// step.
    /// </summary>
    private void OnVideoRewardedHandler()
    {

        for (var i = _showAdvertisingRequests.Count - 1; 0 <= i; i--)
        {
            Log("[AdmobRewardedVideoUnit.OnVideoRewardedHandler]::: {0}.", _showAdvertisingRequests[i].Placement);
            _showAdvertisingRequests[i].ShowSucces();
        }
    }
    /// <summary>
    /// Unmutes audio, fails every pending request with NoAdsToShow, and empties the list.
    /// </summary>
    private void OnVideoShowFailedHandler(AdErrorEventArgs error)
    {
        MonoSingleton<AudioManager>.Instance.Mute(false);
        MonoSingleton<Match3Engine.AudioAssistant>.Instance.Mute(false);

        for (var i = _showAdvertisingRequests.Count - 1; 0 <= i; i--)
        {
            Log("[AdmobRewardedVideoUnit.OnVideoShowFailedHandler]::: {0}.", error.Message);
            _showAdvertisingRequests[i].ShowFailed(RewardedVideoError.ShowCode.NoAdsToShow);
            _showAdvertisingRequests.RemoveAt(i);
        }
    }
    #endregion

    /// <summary>
    /// Formats with string.Format and prints only when DebugMode is on.
    /// </summary>
    private void Log(string message, params object[] args)
    {
        if (ResourceManager.GetGeneralSettings().DebugMode)
            MonoBehaviour.print(string.Format(message, args));
    }

}
