/*
 * Sends four custom analytics events for the daily tasks event through devtodev: show-up, start,
 * end and prize. Each event has a plain data object whose attributes carry the reported event and
 * parameter names. The ScriptableObject implementation fills one object per call from the event
 * item, the current default match-3 level and the player's depositor status, then passes it to
 * DevToDevSystem.Custom. No state is kept between calls.
 */
namespace SpecialEvents.Analytics
{
    using DailyTasks;
    using UnityEngine;

    /// <summary>
    /// The attribute strings, not the field names, are what gets reported.
    /// </summary>
    [AnalyticsEventName("DailyTasksShowUp")]
    public class DailyTasksShowUpDTO
    {
        [AnalyticsParameterName("name")]
        public string name;
        [AnalyticsParameterName("level_id")]
        public int levelId;
        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;
        [AnalyticsParameterName("is_client_depositor")]
        public int isClientDepositor;
        /// <summary>
        /// The caller supplies this as an int, and it is sent unchanged.
        /// </summary>
        [AnalyticsParameterName("is_auto")]
        public int isAuto;
    }

    [AnalyticsEventName("DailyTasksStart")]
    public class DailyTasksStartDTO
    {
        [AnalyticsParameterName("name")]
        public string name;
        /// <summary>
        /// Booleans are sent as 1 or 0 in all of these payloads.
        /// </summary>
        [AnalyticsParameterName("completed")]
        public int completed;
        [AnalyticsParameterName("trigger_id")]
        public int triggerId;
        [AnalyticsParameterName("level_id")]
        public int levelId;
        [AnalyticsParameterName("is_client_depositor")]
        public int isClientDepositor;
        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;
    }

    [AnalyticsEventName("DailyTasksEnd")]
    public class DailyTasksEndDTO
    {
        [AnalyticsParameterName("name")]
        public string name;
        [AnalyticsParameterName("completed")]
        public int completed;
        [AnalyticsParameterName("completed_task")]
        public int completedTask;
        [AnalyticsParameterName("trigger_id")]
        public int triggerId;
        /// <summary>
        /// The values for amount and amountCollected are passed through unchanged from the caller
        /// of OnDailyTasksEnd.
        /// </summary>
        [AnalyticsParameterName("amount")]
        public int amount;
        [AnalyticsParameterName("amount_collected")]
        public int amountCollected;
        [AnalyticsParameterName("level_id")]
        public int levelId;
        [AnalyticsParameterName("is_client_depositor")]
        public int isClientDepositor;
        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;
    }
    
    [AnalyticsEventName("DailyTasksPrize")]
    public class DailyTasksPrizeDTO 
    {
        [AnalyticsParameterName("name")]
        public string name;
        [AnalyticsParameterName("prize")]
        public int prize;
        [AnalyticsParameterName("level_id")]
        public int levelId;
        [AnalyticsParameterName("time_to_end")]
        public int timeToEnd;
        [AnalyticsParameterName("is_client_depositor")]
        public int isClientDepositor;
    }

    /// <summary>
    /// Because it is an asset, it can be created from the menu and assigned wherever an
    /// IDailyTasksAnalytics is expected.
    /// </summary>
    [CreateAssetMenu(fileName = "DailyTasksAnalytics", menuName = "Scriptable Objects/Analytics/DailyTasksAnalytics")]
    public class DailyTasksAnalyticsImpl : ScriptableObject, IDailyTasksAnalytics
    {
        public void OnDailyTasksShowUp(DailyTasksEventItem eventItem, int isAuto)
        {
            var dto = new DailyTasksShowUpDTO();
            dto.name = eventItem.AnalyticsName;
            // This is the default match-3 level at the moment of the call, not at the event's
            // start.
            dto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
            dto.timeToEnd = eventItem.GetSecondsLeft();
            dto.isAuto = isAuto;
            // Convert.ToInt32 turns the depositor flag into 1 or 0.
            dto.isClientDepositor = System.Convert.ToInt32(Assets.Scripts.Core.StorageController.Instance.IAPHistory.IsDepositor());
            DevToDevSystem.Instance.Custom<DailyTasksShowUpDTO>(dto); 
        }

        /// <summary>
        /// This class passes triggerId through without interpreting it.
        /// </summary>
        public void OnDailyTasksStart(DailyTasksEventItem eventItem, bool levelComplete, int triggerId)
        {
            var dto = new DailyTasksStartDTO();
            dto.name = eventItem.AnalyticsName;
            dto.completed = levelComplete ? 1 : 0;
            dto.triggerId = triggerId;
            dto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
            dto.isClientDepositor = System.Convert.ToInt32(Assets.Scripts.Core.StorageController.Instance.IAPHistory.IsDepositor());
            dto.timeToEnd = eventItem.GetSecondsLeft();
            DevToDevSystem.Instance.Custom<DailyTasksStartDTO>(dto);
        }

        public void OnDailyTasksEnd(DailyTasksEventItem eventItem, bool levelComplete, bool taskCompleted, int triggerId, int amount, int amountCollected)
        {
            var dto = new DailyTasksEndDTO();
            dto.name = eventItem.AnalyticsName;
            dto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
            dto.completed = levelComplete ? 1 : 0; 
            dto.completedTask = taskCompleted ? 1 : 0;
            dto.triggerId = triggerId; 
            dto.amount = amount;
            dto.amountCollected = amountCollected;
            dto.isClientDepositor = System.Convert.ToInt32(Assets.Scripts.Core.StorageController.Instance.IAPHistory.IsDepositor());
            // Only the end event clamps the time left at zero, so an expired event reports 0
            // instead of a negative count; for example, -30 seconds becomes 0. The other events
            // send the raw value.
            dto.timeToEnd = eventItem.GetSecondsLeft() < 0 ?  0 : eventItem.GetSecondsLeft();
            DevToDevSystem.Instance.Custom<DailyTasksEndDTO>(dto);
        }

        public void OnDailyTasksPrize(DailyTasksEventItem eventItem, int prize)
        {
            var dto = new DailyTasksPrizeDTO();
            dto.name = eventItem.AnalyticsName;
            // The prize value is sent exactly as the caller gives it.
            dto.prize = prize;
             dto.levelId = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Default).GetMatch3Level();
            dto.timeToEnd = eventItem.GetSecondsLeft();
            dto.isClientDepositor = System.Convert.ToInt32(Assets.Scripts.Core.StorageController.Instance.IAPHistory.IsDepositor());
            DevToDevSystem.Instance.Custom<DailyTasksPrizeDTO>(dto);
        }
    }
}
