/*
 * ScriptableObject for the battle pass event that tracks the score, the elite pass flag and
 * whether all rewards were collected. It saves them in the event save item and in an attached
 * BattlePassSaveItem. Adding score reports each goal crossed to the analytics part. When the event
 * ends, or after a level or quest is completed, it tries to claim all remaining rewards. It does
 * so only with an internet connection, outside match-3 play and with reliable server time. Success
 * sets the collected flag, which also makes IsAvailable return false.
 */
using System.Linq;
using UnityEngine;

namespace SpecialEvents.BattlePass
{
    [CreateAssetMenu(menuName = "SpecialEvent/BattlePassEventItem")]
    public class BattlePassEventItem : SpecialEventItem, IScorableEvent
    {
        [SerializeField] private string _iapProductKey;
        public int Score { get; set; }
        public int LastShownScore { get; set; }
        public int LastAddedScore { get; set; }
        /// <summary>
        /// The last entry of the BattlePassPart goals is the top score; LINQ Last throws if Goals
        /// is empty.
        /// </summary>
        public int MaxScore => GetPart<BattlePassPart>().Goals.Last();
        public bool IsAllRewardsCollected { get; set; }

        private bool _isElitePassPurchased;

        public override void StartEvent()
        {
            base.StartEvent();
            Score = 0;
            LastShownScore = 0;
            LastAddedScore = 0;
        }

        public override void ApplyData(SpecialEventSaveItem eventItem)
        {
            // Score and shown score both start from saved progress; LastAddedScore is not restored
            // and keeps its current value.
            Score = eventItem.progress;
            LastShownScore = eventItem.progress;
            _isElitePassPurchased = SaveItem().IsElitePassPurchased;
            IsAllRewardsCollected = SaveItem().IsAllRewardsCollected;
            base.ApplyData(eventItem);
        }
        
        public override bool IsAvailable()
        {
            // Once all rewards are collected, the event reports itself unavailable even while base
            // availability holds.
            return base.IsAvailable() && !IsAllRewardsCollected;
        }

        public override void Init()
        {
            base.Init();
            // Hooks the end check so it also runs when OnEndEvent is raised.
            OnEndEvent += CheckForEventEnd;
        }

        public override void UpdateData(SpecialEventSaveItem eventItem)
        {
            eventItem.progress = Score;
            var battlePassSaveItem = SaveItem();
            battlePassSaveItem.IsElitePassPurchased = _isElitePassPurchased;
            battlePassSaveItem.IsAllRewardsCollected = IsAllRewardsCollected;
            eventItem.universalSave = battlePassSaveItem;
            base.UpdateData(eventItem);
        }

        private BattlePassSaveItem SaveItem()
        {
            var eventItem = MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.SavesData.SpecialEvents.GetOrCreateById(id);
            
            // A missing or foreign universalSave is replaced with a fresh BattlePassSaveItem, so
            // the cast below never yields null.
            if (eventItem.universalSave == null || !(eventItem.universalSave is BattlePassSaveItem))
            {
                eventItem.universalSave = new BattlePassSaveItem();
            }

            return eventItem.universalSave as BattlePassSaveItem;
        }

        public void AddScore(int eventLevelScore)
        {
            // LastAddedScore must be set before TrackProgress runs, because it subtracts this
            // value from Score to find the goal index before the gain.
            LastAddedScore = eventLevelScore;
            Score += eventLevelScore;
            TrackProgress();
        }

        private void TrackProgress()
        {
            var goalsPart = GetPart<BattlePassPart>();
            var analyticsPart = GetPart<Analytics.BattlePassAnalyticsPart>();
            var previousGoalIndex = goalsPart.GetGoalIndex(Score - LastAddedScore);
            var currentGoalIndex = goalsPart.GetGoalIndex(Score);
            if (currentGoalIndex > previousGoalIndex && analyticsPart != null)
            {
                // With previous goal index 1 and current index 3, stages 3 and 4 are reported (i +
                // 1 for i = 2 and 3). Nothing is sent when there is no analytics part.
                for (int i = previousGoalIndex+1; i <= currentGoalIndex; i++)
                {
                    analyticsPart.TrackProgress(_isElitePassPurchased, i+1);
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

        public override void EndEvent()
        {
            // Runs the same delayed reward check that the OnEndEvent handler uses.
            CheckForEventEnd();
        }

        private void TryReceiveRewards()
        {
            // Every condition must hold: the event has ended, the flag is clear, rewards remain
            // unclaimed, internet is available and no match-3 level is in play. Otherwise it
            // returns and waits for a later call.
            if (IsEventEnd() && !IsAllRewardsCollected && !GetPart<RewardProductPart>().IsAllRewardsReceived() &&
                MonoSingleton<ConnectionController>.Instance.HasInetConnection(false) && 
                !MonoSingleton<GameController>.Instance.IsMatch3State )
            {
                // Without reliable server time, the lost connection dialog opens and the flag
                // stays clear, so a later check can try again.
                if (GameServer.Instance.GetServerTime().status == GameServerTimerStatus.Reliable)
                {
                    GetPart<BattlePassPart>().ReceiveAllRewards(() =>
                    {
                        // The flag is set and saved only when ReceiveAllRewards invokes this
                        // callback.
                        IsAllRewardsCollected = true;
                        UpdateData(MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.SavesData.SpecialEvents);
                    });
                }
                else
                {
                    ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("LostConnectionDialog", null,
                        TypeMessage.ActionRequireNetwork);
                }
            }
        }

        private void CheckForEventEnd()
        {
            GameServer.Instance.CheckServerForce();
            // Forces a server check first, then runs TryReceiveRewards 4 seconds later.
            InvokeHelper.Invoke(TryReceiveRewards, 4f);
        }
        
        public bool IsMaxScore()
        {
            // Compares LastShownScore, not Score, with the top goal.
            return LastShownScore >= MaxScore;
        }
        public override void OnGameEvent(GameEventArgs args)
        {
            base.OnGameEvent(args);
            switch (args.eventType)
            {
                // Completing a level or a quest retries the claim; this covers an end that came
                // during match-3 play or without a connection.
                case GameEventType.QuestCompleted:
                case GameEventType.LevelCompleted:
                    TryReceiveRewards();
                    break;
            }
        }
    }
}
