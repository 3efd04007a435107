/*
 * Sends three custom analytics events for the triggerable chest: show-up, start and progress. Each
 * method builds its DTO from the event item and its arguments and adds the current level of the
 * default match-3 mode. It converts the depositor flag with Convert.ToInt32, so true becomes 1 and
 * false 0, before passing the DTO to DevToDevSystem.Custom. Time to end comes from the event
 * item's seconds left and is never reported below zero.
 */
using System;
using Assets.Scripts.Core;
using UnityEngine;
using MiniJSON;
using Match3Engine;

namespace SpecialEvents.Analytics
{
    [AnalyticsEventName("TriggerableChestShowUp")]
    public class TriggerableChestShowUpDto
    {
        [AnalyticsParameterName("is_auto")]
        public int isAuto;

        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;

        [AnalyticsParameterName("level_id")]
        public int levelId;

        [AnalyticsParameterName("is_client_depositor")]
        public int isClientDepositor;
    }

    [AnalyticsEventName("TriggerableChestStart")]
    public class TriggerableChestStartDto
    {
        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;

        [AnalyticsParameterName("level_id")]
        public int levelId;

        [AnalyticsParameterName("is_client_depositor")]
        public int isClientDepositor;
    }

    [AnalyticsEventName("TriggerableChestProgress")]
    public class TriggerableChestProgressDto
    {

        [AnalyticsParameterName("event_completed")]
        public int eventCompleted;

        [AnalyticsParameterName("trigger_id")]
        public int triggerId;
        
        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;

        [AnalyticsParameterName("level_id")]
        public int levelId;

        [AnalyticsParameterName("is_client_depositor")]
        public int isClientDepositor;
    }


    [CreateAssetMenu(fileName = "TriggerableChestAnalytics", menuName = "Scriptable Objects/Analytics/TriggerableChestAnalytics")]
    public class TriggerableChestAnalyticsImpl : ScriptableObject, ITriggerableChestAnalytics
    {
        /// <summary>
        /// Trigger id and completion value are sent exactly as the caller passed them; no range is
        /// checked here.
        /// </summary>
        public void OnTriggerableChestProgress(SpecialEventItem eventItem, int triggerId, int eventCompleted)
        {
            TriggerableChestProgressDto dto = new TriggerableChestProgressDto();
            dto.triggerId = triggerId;
            dto.eventCompleted = eventCompleted;
            dto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
            // Clamps an expired event to zero, so a seconds-left value of -5 is sent as 0 while 30
            // stays 30; when the first call is non-negative, the value sent comes from the second
            // call.
            dto.timeToEnd = eventItem.GetSecondsLeft() < 0 ? 0 : eventItem.GetSecondsLeft();
            dto.isClientDepositor = Convert.ToInt32(StorageController.Instance.IAPHistory.IsDepositor());
            DevToDevSystem.Instance.Custom(dto);
        }

        /// <summary>
        /// isAuto is forwarded as given; the show-up payload has no trigger or completion fields.
        /// </summary>
        public void OnTriggerableChestShowUp(SpecialEventItem eventItem, int isAuto)
        {
            TriggerableChestShowUpDto dto = new TriggerableChestShowUpDto();
            dto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
            dto.timeToEnd = eventItem.GetSecondsLeft() < 0 ? 0 : eventItem.GetSecondsLeft();
            dto.isAuto = isAuto;
            dto.isClientDepositor = Convert.ToInt32(StorageController.Instance.IAPHistory.IsDepositor());
            DevToDevSystem.Instance.Custom(dto);
        }

        /// <summary>
        /// The start event carries only the shared context: level, clamped time to end and
        /// depositor flag.
        /// </summary>
        public void OnTriggerableChestStart(SpecialEventItem eventItem)
        {
            TriggerableChestStartDto dto = new TriggerableChestStartDto();
            dto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
            dto.timeToEnd = eventItem.GetSecondsLeft() < 0 ? 0 : eventItem.GetSecondsLeft();
            dto.isClientDepositor = Convert.ToInt32(StorageController.Instance.IAPHistory.IsDepositor());
            DevToDevSystem.Instance.Custom(dto);
        }
    }
}
