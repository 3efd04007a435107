/*
 * Configures the daily tasks event as an asset: prefab and text lookups for goals and rewards, an
 * analytics name and a source id. It exposes the event's reward, tasks and start-window parts.
 * Each part is fetched with GetPart and cached in a field. The event is unavailable once the tasks
 * part reports that the last reward has been received.
 */
namespace DailyTasks
{
    using SpecialEvents;
    using UnityEngine;
    
    [CreateAssetMenu(fileName = "DailyTasksEventItem", menuName = "SpecialEvent/DailyTasksEventItem")]
    public class DailyTasksEventItem : SpecialEventItem
    {
        #region ONGUI

        [Header("Data")]
        #pragma warning disable 0649
        [SerializeField]
        private RewardBundlePrefabGetter _rewardsPrefabs;
        [SerializeField]
        private DailyTasksGoalPrefabGetter _goalsPrefabs;
        [SerializeField]
        private DailyTasksLocalizationGetter _goalsLocalization;
        [SerializeField]
        private string _analyticsName;
        private RewardProductPart _rewardPart;
        private DailyTasksPart _eventPart;
        private StartWindowEventPart _startWindowPart;
        #pragma warning restore 0649
        
        [Header("Analytics")]
        [SerializeField]

        private string _sourceId = "DailyTasks";
        #endregion

        /// <summary>
        /// Combines the base availability check with the tasks part's LastRewardReceived flag. Once
        /// the final reward is received, the event is unavailable even if base.IsAvailable would
        /// allow it.
        /// </summary>
        public override bool IsAvailable()
        {
            var isRewarded = EventPart.LastRewardReceived;

            return base.IsAvailable() && !isRewarded;
        }

        #region PROPERTIES
        public RewardBundlePrefabGetter RewardsPrefabs { get { return _rewardsPrefabs; } }

        public DailyTasksGoalPrefabGetter GoalsPrefabs { get { return _goalsPrefabs; } }

        public DailyTasksLocalizationGetter GoalsLocalization { get { return _goalsLocalization; } }

        public string AnalyticsName { get { return _analyticsName; } }

        public string SourceId { get { return _sourceId; } }

        /// <summary>
        /// Reads the start-window part's flag; the item keeps no started state of its own.
        /// </summary>
        public bool IsStarted { get { return StartWindowPart.IsStarted; } }

        public RewardProductPart RewardPart
        {
            get
            {
                // A null result from GetPart is not cached, so the lookup repeats on every access
                // until a part is found.
                if (_rewardPart == null)
                {
                    _rewardPart = GetPart<RewardProductPart>();
                }
                return _rewardPart;
            }
        }

        public DailyTasksPart EventPart 
        { 
            get 
            {
                if (_eventPart == null)
                {
                    _eventPart = GetPart<DailyTasksPart>();
                }
                return _eventPart; 
            } 
        }

        public StartWindowEventPart StartWindowPart
        {
            get
            {
                if (_startWindowPart == null)
                {
                    _startWindowPart = GetPart<StartWindowEventPart>();
                }
                return _startWindowPart;
            }
        }
        #endregion
    }
    
}
