/*
 * Builds DevToDev analytics events for rewarded advertising and sends each one through the
 * DevToDevSystem singleton's Custom call. The show and paid events also carry the current default
 * match-3 level, whether IAP history marks the player as a depositor, and the current scene, all
 * read when the method runs. The event classes map each public field to an analytics parameter
 * through attributes, so the backend receives the attribute name, not the C# field name.
 */
using DevToDev.Analytics;
using GameManager;
using static GameManager.Match3Module;
using UnityEngine;
using Assets.Scripts.Core;
using Match3Engine;

namespace SpecialEvents.Advertising
{
    /// <summary>
    /// Payload for a failed ad load. Unlike the other advertising events, it carries only provider,
    /// unit, message, adapter class and response id, with no level, depositor or scene data.
    /// </summary>
    [AnalyticsEventName("AdFailedToLoad")]
    public class OnAdvertisingAdFailedToLoad
    {
        [AnalyticsParameterName("adv_type")] public string provider;
        [AnalyticsParameterName("adunit_id")] public string adUnitId;
        [AnalyticsParameterName("message")] public string messages;
        [AnalyticsParameterName("mediationAdapterClassName")] public string mediationAdapterClassName;
        [AnalyticsParameterName("responseId")] public string responseId;
    }
    
    /// <summary>
    /// Payload for ad revenue. The revenue travels as text under ad_revenue and is filled from a
    /// long in OnAdvertisingAdPaidEvent below.
    /// </summary>
    [AnalyticsEventName("video_ad_paid")]
    public sealed class OnAdvertisingAdPaidEvent
    {
        [AnalyticsParameterName("adv_type")] public string provider;
        [AnalyticsParameterName("adunit_id")] public string adUnitId;
        [AnalyticsParameterName("trigger_source_id")] public string sourceId;
        /// <summary>
        /// Kept as a string; the caller's long value is converted with ToString before it is stored
        /// here.
        /// </summary>
        [AnalyticsParameterName("ad_revenue")] public string adCost;
        
        [AnalyticsParameterName("ad_precision")] public string precision;
        [AnalyticsParameterName("ad_currency_code")] public string currencyCode;
        [AnalyticsParameterName("ad_network_adapter")] public string adNetworkAdapter;
        [AnalyticsParameterName("ad_responseId")] public string responseId;
        
        [AnalyticsParameterName("level_id")] public int levelId;
        [AnalyticsParameterName("is_client_depositor")] public bool depositor;
        [AnalyticsParameterName("scene")] public string scene;
    }
}

[CreateAssetMenu(fileName = "AdvertisingAnalytics", menuName = "SpecialEvent/AdvertisingEvents/Events/Analytics/AdvertisingAnalytics")]
public class AdvertisingAnalytics : ScriptableObject, IAdvertisingAnalytics
{
    /// <summary>
    /// Sent when a rewarded ad starts showing. The provider comes from the product, and source
    /// names what asked for the ad.
    /// </summary>
    public void OnAdvertisingShow(Advertising.IAdvertisingProduct advertisingProduct, string source)
    {
        var onAdvertisingStartEvent = new SpecialEvents.Advertising.OnAdvertisingStartEvent()
        {
            provider = advertisingProduct.Provider,
            sourceId = source,
            levelId = Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level(),
            depositor = StorageController.Instance.IAPHistory.IsDepositor(),
            scene = SceneModule.CurrentScene
        };
        MonoSingleton<DevToDevSystem>.Instance.Custom(onAdvertisingStartEvent);
    }

    public void OnAdvertisingShowSuccess(Advertising.IAdvertisingProduct advertisingProduct, string source)
    {
        // Only the first entry of Rewards is reported, so the product needs at least one reward;
        // result true marks the successful outcome.
        var onAdvertisingFinishEvent = new SpecialEvents.Advertising.OnAdvertisingFinishEvent()
        {
            provider = advertisingProduct.Provider,
            sourceId = source,
            rewardType = advertisingProduct.Rewards[0].Name,
            rewardAmount = advertisingProduct.Rewards[0].Amount,
            result = true,
            levelId = Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level(),
            depositor = StorageController.Instance.IAPHistory.IsDepositor(),
            scene = SceneModule.CurrentScene
        };
        MonoSingleton<DevToDevSystem>.Instance.Custom(onAdvertisingFinishEvent);
    }

    public void OnAdvertisingShowFailed(Advertising.IAdvertisingProduct advertisingProduct, string source)
    {
        // Same payload as the success event but with result false, so both outcomes share one
        // event and are told apart only by that flag.
        var onAdvertisingFinishEvent = new SpecialEvents.Advertising.OnAdvertisingFinishEvent()
        {
            provider = advertisingProduct.Provider,
            sourceId = source,
            rewardType = advertisingProduct.Rewards[0].Name,
            rewardAmount = advertisingProduct.Rewards[0].Amount,
            result = false,
            levelId = Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level(),
            depositor = StorageController.Instance.IAPHistory.IsDepositor(),
            scene = SceneModule.CurrentScene
        };
        MonoSingleton<DevToDevSystem>.Instance.Custom(onAdvertisingFinishEvent);
    }

    /// <summary>
    /// cost is passed on as its decimal text with no unit conversion, so its scale is whatever the
    /// caller supplies; precision and currency code are sent alongside it.
    /// </summary>
    public void OnAdvertisingAdPaidEvent(string adProvider, string adUnit, string source, long cost, string adprecision, string adcurrencyCode, string networkAdapter, string adresponseId)
    {
        var onAdvertisingAdPaidEvent = new SpecialEvents.Advertising.OnAdvertisingAdPaidEvent()
        {
            provider = adProvider,
            adUnitId = adUnit,
            sourceId = source,
            adCost = cost.ToString(),
            precision = adprecision,
            currencyCode = adcurrencyCode,
            adNetworkAdapter = networkAdapter,
            responseId = adresponseId,
            levelId = Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level(),
            depositor = StorageController.Instance.IAPHistory.IsDepositor(),
            scene = SceneModule.CurrentScene
        };
        
        MonoSingleton<DevToDevSystem>.Instance.Custom(onAdvertisingAdPaidEvent);
    }

    /// <summary>
    /// Copies the load-failure details into the event unchanged; unlike the other methods here, it
    /// reads no level, depositor or scene state.
    /// </summary>
    public void OnAdvertisingAdFailedToLoad(string adProvider, string adUnit, string message, string mediationAdapter, string responseId)
    {
        var onAdvertisingAdFailedToLoad = new SpecialEvents.Advertising.OnAdvertisingAdFailedToLoad()
        {
            provider = adProvider,
            adUnitId = adUnit,
            messages = message,
            mediationAdapterClassName = mediationAdapter,
            responseId = responseId
        };
        MonoSingleton<DevToDevSystem>.Instance.Custom(onAdvertisingAdFailedToLoad);
    }
}
