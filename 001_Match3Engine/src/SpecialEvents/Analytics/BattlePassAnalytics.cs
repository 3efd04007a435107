/*
 * Defines the three battle pass analytics payloads and the ScriptableObject that fills them in and
 * sends them through DevToDevSystem. Each method takes the event item to get the time remaining
 * and copies in the caller's name and flags. It then adds the default match-3 level and depositor
 * status. Booleans are sent as 1 or 0 integers, because every DTO flag field is an int.
 */
using DevToDev.Analytics;
using static GameManager.Match3Module;
using Match3Engine;
using System;
using Assets.Scripts.Core;
using UnityEngine;

namespace SpecialEvents.Analytics
{
    [AnalyticsEventName("BattlePassShowUp")]
    public class BattlePassShowUpDTO
    {
        [AnalyticsParameterName("name")]
        public string name;

        [AnalyticsParameterName("level_id")]
        public int levelId;

        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;

        /// <summary>
        /// Holds the caller's isAuto flag as 1 or 0.
        /// </summary>
        [AnalyticsParameterName("is_auto")]
        public int isAuto;

        [AnalyticsParameterName("is_client_depositor")]
        public int isClientDepositor;
    }
    
    [AnalyticsEventName("BattlePassWindow")]
    public class BattlePassWindowDTO
    {
        [AnalyticsParameterName("name")]
        public string name;
        
        /// <summary>
        /// A trigger name already resolved by the caller, not the enum value itself.
        /// </summary>
        [AnalyticsParameterName("trigger_id")]
        public string triggerId;

        [AnalyticsParameterName("is_auto")]
        public int isAuto;

        /// <summary>
        /// Stays 0 when the caller leaves out the optional stage argument.
        /// </summary>
        [AnalyticsParameterName("stage")]
        public int stage;

        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;

        [AnalyticsParameterName("level_id")]
        public int levelId;

        [AnalyticsParameterName("is_client_depositor")]
        public int isClientDepositor;
    }

    [AnalyticsEventName("BattlePassProgress")]
    public class BattlePassProgressDTO
    {
        [AnalyticsParameterName("name")]
        public string name;

        /// <summary>
        /// Match-3 levels completed since the event started, as counted by BattlePassAnalyticsPart.
        /// </summary>
        [AnalyticsParameterName("level_complete")]
        public int levelComplete;

        /// <summary>
        /// 1 when goldKey is true; BattlePassEventItem passes its elite pass flag here.
        /// </summary>
        [AnalyticsParameterName("gold_key")]
        public int goldKey;

        /// <summary>
        /// A 1-based stage number; BattlePassEventItem sends the goal index plus one.
        /// </summary>
        [AnalyticsParameterName("stage_complete")]
        public int stageComplete;

        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;

        [AnalyticsParameterName("level_id")]
        public int levelId;

        [AnalyticsParameterName("is_client_depositor")]
        public int isClientDepositor;
    }

    [CreateAssetMenu(fileName = "BattlePassAnalytics", menuName = "Scriptable Objects/Analytics/BattlePassAnalytics")]
    public class BattlePassAnalyticsImpl : ScriptableObject, IBattlePassAnalytics
    {
        public void OnBattlePassProgress(SpecialEventItem eventItem, string name, int levelComplete, bool goldKey, int stageComplete)
        {
            var progressAnalytics = new BattlePassProgressDTO
            {
                name = name,
                levelComplete = levelComplete,
                goldKey = goldKey ? 1 : 0,
                stageComplete = stageComplete,
                levelId = Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level(),
                timeToEnd = eventItem.GetSecondsLeft() < 0 ? 0 : eventItem.GetSecondsLeft(),
                isClientDepositor = Convert.ToInt32(StorageController.Instance.IAPHistory.IsDepositor())
            };
            MonoSingleton<DevToDevSystem>.Instance.Custom(progressAnalytics);
        }

        public void OnBattlePassShowUp(SpecialEventItem eventItem, string name, bool isAuto)
        {
            var showUpAnalytics = new BattlePassShowUpDTO
            {
                name = name,
                levelId = Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level(),
                timeToEnd = eventItem.GetSecondsLeft() < 0 ? 0 : eventItem.GetSecondsLeft(),
                isAuto = isAuto ? 1 : 0,
                isClientDepositor = Convert.ToInt32(StorageController.Instance.IAPHistory.IsDepositor())
            };
            MonoSingleton<DevToDevSystem>.Instance.Custom(showUpAnalytics);
        }

        /// <summary>
        /// stage defaults to 0. triggerId arrives as a name already looked up by
        /// BattlePassAnalyticsPart.GetTriggerName.
        /// </summary>
        public void OnBattlePassWindow(SpecialEventItem eventItem, string name, bool isAuto, string triggerId, int stage = 0)
        {
            var showUpAnalytics = new BattlePassWindowDTO()
            {
                name = name,
                triggerId = triggerId,
                stage = stage,
                levelId = Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level(),
                timeToEnd = eventItem.GetSecondsLeft() < 0 ? 0 : eventItem.GetSecondsLeft(),
                isAuto = isAuto ? 1 : 0,
                isClientDepositor = Convert.ToInt32(StorageController.Instance.IAPHistory.IsDepositor())
            };
            MonoSingleton<DevToDevSystem>.Instance.Custom(showUpAnalytics);
        }
    }
}
