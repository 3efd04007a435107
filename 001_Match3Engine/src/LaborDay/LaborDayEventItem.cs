/*
 * Keeps the state of a score-based battle-pass event: the running Score, whether the elite pass
 * was bought, and whether all rewards were claimed. ApplyData loads this state from the save, and
 * UpdateData writes it back into the event's progress and a BattlePassSaveItem kept in
 * universalSave. Level logic calls AddScore, which adds to Score and reports each newly reached
 * goal to analytics. When the event ends, CheckForEventEnd claims any unreceived rewards, but only
 * while online and outside a match-3 level. After that, the event stops being available.
 */
using System.Linq;
using Assets.Scripts.Core;
using SpecialEvents;
using SpecialEvents.Analytics;
using SpecialEvents.BattlePass;
using UnityEngine;

namespace LaborDay
{
    using BattlePassPart = SpecialEvents.BattlePass.BattlePassPart;

    [CreateAssetMenu(menuName = "SpecialEvent/LaborDayEventItem")]
    public class LaborDayEventItem : SpecialEventItem, IScorableEvent
    {
        public int Score { get; set; }
        public int LastShownScore { get; set; }
        public int LastAddedScore { get; set; }
        /// <summary>
        /// The final battle-pass goal serves as the score ceiling, and Last() throws if Goals is
        /// empty.
        /// </summary>
        public int MaxScore => GetPart<BattlePassPart>().Goals.Last();
        public bool IsAllRewardsCollected { get; set; }

        [SerializeField] private string _iapProductKey;
        private bool _isElitePassPurchased;

        public override void ApplyData(SpecialEventSaveItem eventItem)
        {
            Score = eventItem.progress;
            // The flags are read through SaveItem, which looks up the stored entry by id rather
            // than using the eventItem argument.
            _isElitePassPurchased = SaveItem().IsElitePassPurchased;

            IsAllRewardsCollected = SaveItem().IsAllRewardsCollected;

            base.ApplyData(eventItem);
        }

        public override bool IsAvailable()
        {
            return base.IsAvailable() && !IsAllRewardsCollected;
        }

        public override void StartEvent()
        {
            base.StartEvent();
            Score = 0;
            LastShownScore = 0;
            LastAddedScore = 0;
        }

        public override void Init()
        {
            base.Init();
            // Ending the event through OnEndEvent and through EndEvent both lead to the same
            // reward check.
            OnEndEvent += CheckForEventEnd;
        }

        public override void UpdateData(SpecialEventSaveItem eventItem)
        {
            eventItem.progress = Score;

            BattlePassSaveItem battlepassSave = SaveItem();
            battlepassSave.IsElitePassPurchased = _isElitePassPurchased;
            battlepassSave.IsAllRewardsCollected = IsAllRewardsCollected;
            eventItem.universalSave = battlepassSave;

            base.UpdateData(eventItem);
        }

        /// <summary>
        /// Returns the stored entry's BattlePassSaveItem, never null. A missing universalSave, or
        /// one of another type, is replaced with a fresh one, which discards its old contents.
        /// </summary>
        private BattlePassSaveItem SaveItem()
        {
            var storage = MonoSingleton<StorageController>.Instance;
            var eventItem = storage.SavesData.SpecialEvents.GetOrCreateById(id);
            if (eventItem.universalSave == null || eventItem.universalSave as BattlePassSaveItem == null)
            {
                eventItem.universalSave = new BattlePassSaveItem();
            }

            return eventItem.universalSave as BattlePassSaveItem;
        }

        public void AddScore(int eventLevelScore)
        {
            LastAddedScore = eventLevelScore;
            // LastAddedScore keeps only the latest addition, and TrackProgress uses it to find the
            // score before this call.
            Score += eventLevelScore;
            TrackProgress();
        }

        private void TrackProgress()
        {
            var battlePassPart = GetPart<BattlePassPart>();
            var analyticsPart = GetPart<BattlePassAnalyticsPart>();
            // Compares the goal index before and after the latest addition, and reports each index
            // crossed once as a 1-based goal number. For example, oldIndex 1 and newIndex 3 send 3
            // and then 4.
            int oldIndex = battlePassPart.GetGoalIndex(Score - LastAddedScore);
            int newIndex = battlePassPart.GetGoalIndex(Score);
            if (newIndex > oldIndex && analyticsPart != null)
            {
                for (int i = oldIndex + 1; i <= newIndex; i++)
                {
                    analyticsPart.TrackProgress(_isElitePassPurchased, i + 1);
                }
            }
        }

        public bool IsUserHasElitePass()
        {
            return _isElitePassPurchased;
        }

        public IIapProduct GetIapProduct()
        {
            return MonoSingleton<IapController>.Instance.ProductsStorage.GetItemByProductKey(_iapProductKey);
        }

        public void OnElitePassPurchased()
        {
            _isElitePassPurchased = true;
        }

        /// <summary>
        /// This override replaces the base behaviour with the reward check alone.
        /// </summary>
        public override void EndEvent()
        {
            CheckForEventEnd();
        }

        private void CheckForEventEnd()
        {
            // Rewards are claimed only after the event has ended, when neither flag nor reward
            // part marks them as received, there is a connection, and the player is not inside a
            // match-3 level.
            if (IsEventEnd() && !IsAllRewardsCollected && !GetPart<RewardProductPart>().IsAllRewardsReceived() &&
                MonoSingleton<ConnectionController>.Instance.HasInetConnection(false) &&
                !MonoSingleton<GameController>.Instance.IsMatch3State)
            {
                GetPart<BattlePassPart>().ReceiveAllRewards(
                    () =>
                    {
                        // The flag is set and saved only when ReceiveAllRewards invokes the
                        // callback, so IsAvailable turns false only after the claim.
                        IsAllRewardsCollected = true;
                        UpdateData(MonoSingleton<StorageController>.Instance.SavesData.SpecialEvents);
                    }
                );
            }
        }

        public bool IsMaxScore()
        {
            // Uses LastShownScore rather than Score, so this tracks the score the player has
            // already seen.
            return LastShownScore >= GetPart<BattlePassPart>().Goals.Last();
        }
    }
}
