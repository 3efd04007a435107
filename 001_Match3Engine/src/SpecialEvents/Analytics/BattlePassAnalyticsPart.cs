/*
 * Event part that turns battle pass activity into analytics calls and product-movement tracking.
 * StartEvent records the default match-3 level. The save item persists that level, and it is used
 * later to count the levels completed during the event. The Track methods dispatch through
 * EventManager to IBattlePassAnalytics implementations, passing this part's EventItem and
 * _sourceId as the pass name.
 */
using System.Collections.Generic;
using static GameManager.Match3Module;
using JetBrains.Annotations;
using Match3Engine;
using UnityEngine;

namespace SpecialEvents.Analytics
{
    public class BattlePassAnalyticsPart : EventPart 
    {
        [SerializeField]
        protected string _sourceId;
        [SerializeField]
        protected string _freeSourceId;
        [SerializeField]
        protected string _paidSourceId;

        [SerializeField] protected List<BattlePassWindowTriggerData> _windowTriggers;

        /// <summary>
        /// Match-3 level at event start; StartEvent sets it and ApplyData restores it.
        /// </summary>
        protected int _eventStartM3Level;

        [CanBeNull] public string SourceId => _sourceId;

        public override void OnInit()
        {
        }

        public override void StartEvent()
        {
            _eventStartM3Level = Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level();
        }

        public virtual void TrackProductMovement(RewardProductEventData reward, int rewardIndex, bool paid)
        {
            string paidText = paid ? _paidSourceId : _freeSourceId;
            // With _sourceId "bp", _paidSourceId "paid" and rewardIndex 0, this gives "bp_paid_1";
            // the index is shown 1-based.
            var triggerId = $"{_sourceId}_{paidText}_{rewardIndex + 1}";

            var source = new ProductMovementSource {action = ProductAction.Rewarded, triggerId = triggerId, triggerSourceId = "events_BattlePass"};

            reward.pack.GetRewardList().TrackProductMovement(source);
        }

        public void TrackProgress(bool goldKey, int stageComplete)
        {
            EventManager.Instance.Call<IBattlePassAnalytics>(x => x.OnBattlePassProgress(EventItem, _sourceId, GetCompletedLevelsCount(), goldKey, stageComplete));
        }

        public void TrackShowUp(bool auto)
        {
            EventManager.Instance.Call<IBattlePassAnalytics>(x => x.OnBattlePassShowUp(EventItem, _sourceId, auto));
        }
        
        public void TrackWindow(bool auto, BattlePassWindowTrigger trigger, int stage)
        {
            EventManager.Instance.Call<IBattlePassAnalytics>(x => x.OnBattlePassWindow(EventItem, _sourceId, auto, GetTriggerName(trigger), stage));
        }

        private string GetTriggerName(BattlePassWindowTrigger trigger)
        {
            // Returns the name of the first configured entry whose trigger matches the requested
            // one.
            return _windowTriggers.Find(x => x.trigger == trigger).name;
        }
        
        private int GetCompletedLevelsCount()
        {
            // Counts the current level inclusively: starting at level 10 and now at 12 gives 12 +
            // 1 - 10 = 3.
            return Match3Manager.GetMatch3TypeByType(Match3Type.Default).GetMatch3Level() + 1 - _eventStartM3Level;
        }

        public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
        {
            base.ApplyData(specialEventSaveItem);
            // Restoring the start level keeps the completed-level count correct after a reload,
            // since StartEvent sets it only when the event begins.
            _eventStartM3Level = specialEventSaveItem.GetValue(SpecialEventSaveKey.BattlePassStartLevel);
        }

        public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
        {
            base.UpdateData(specialEventSaveItem);
            // Written back under the same key that ApplyData reads.
            specialEventSaveItem.SetValue(SpecialEventSaveKey.BattlePassStartLevel, _eventStartM3Level);
        }
    }
}
