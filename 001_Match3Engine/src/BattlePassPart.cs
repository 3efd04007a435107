/*
 * Runs a battle pass reward track inside an event. Free and paid reward entries, each tied to a
 * score goal and to a pack in the event's RewardProductPart, are checked against the event item's
 * score and elite pass state. Rewards are claimed one at a time through ReciveReward or together
 * through ReceiveAllRewards. Both paths open an animated reward dialog, mark entries received
 * through RewardProductPart.ApplyReward, refresh the event's all-collected flag and report
 * analytics. Packs made only of shop items open their dialog directly only in the garden scene;
 * elsewhere a redirect dialog is offered after an online check. OnInit must run first, because
 * Goals and the event item are set there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Products;
using UnityEngine;
using LaborDay;

public class BattlePassPart : EventPart
{
    [Serializable]
    public class BattlePassRewardData
    {
        /// <summary>
        /// A paid entry is skipped by ReceiveAllRewards unless the elite pass is purchased.
        /// </summary>
        public bool paid;
        /// <summary>
        /// Score threshold; ReceiveAllRewards includes the entry only once Score is at least this
        /// value.
        /// </summary>
        public int goal;
        /// <summary>
        /// Index into RewardProductPart.rewards, and also the key used to find this entry's
        /// position in rewards.
        /// </summary>
        public int rewardIndex;
    }

    public int maxProgress;
    public List<BattlePassRewardData> rewards;
    /// <summary>
    /// Prefab that is copied on each ReceiveAllRewards call so every unclaimed pack can be merged
    /// into one dialog.
    /// </summary>
    public ProductRewardPack finalPackTemplate;

    public LocalizationData RewardText;
    public LocalizationData RedirectText;

    /// <summary>
    /// Assigned in OnInit; Score and IsPurchased read and write through it.
    /// </summary>
    private LaborDayEventItem _eventItem;

    public int Score
    {
        get { return _eventItem.Score; }
        set { _eventItem.Score = value; }
    }

    public bool IsPurchased
    {
        get { return _eventItem.IsUserHasElitePass(); }
    }

    /// <summary>
    /// Distinct goal values in ascending order, so a free and a paid entry sharing a goal appear
    /// once. For example, goals 10, 10, 40 give [10, 40].
    /// </summary>
    public List<int> Goals { get; private set; }
    /// <summary>
    /// Highest goal index whose reward elements have already been given onReady; the main dialog
    /// advances it in UpdateRewards.
    /// </summary>
    public int LastShownGoalIndex { get; set; }

    public override void OnInit()
    {
        Goals = rewards.Select(x => x.goal).Distinct().ToList();
        Goals.Sort();
        _eventItem = EventItem as LaborDayEventItem;
    }
    
    public int GetCurrentGoalIndex()
    {
        return GetGoalIndex(Score);
    }

    /// <summary>
    /// Scans from the highest goal downward and returns the first index whose goal is at or below
    /// score. With Goals [10, 40, 70], a score of 50 gives 1, 70 gives 2 and 5 gives -1.
    /// </summary>
    public int GetGoalIndex(int score)
    {
        for (int i = Goals.Count - 1; i >= 0; i--)
        {
            if (Goals[i] <= score)
                return i;
        }
        return -1;
    }

    #region Receive Rewards
    /// <summary>
    /// Collects every entry that is reached, unlocked and not yet received into one combined pack
    /// and shows it in a single dialog. All entries are granted together when that dialog reports
    /// its receive step.
    /// </summary>
    public void ReceiveAllRewards(Action onComplete = null)
    {
        RewardProductPart rewardPart = EventItem.GetPart<RewardProductPart>();
        var receiveOnAnimEnd = new List<BattlePassRewardData>();
        var receiveOnClose = new List<BattlePassRewardData>();
        
        // The copy keeps AddRange below from changing the template asset.
        var reward = Instantiate(finalPackTemplate);
        // Taken once so that every entry in the loop is judged against the same purchase state.
        var isPurchased = IsPurchased;
        var config = EventItem.GetEventDialog();
        // Closes the event window before any reward dialog or redirect is opened.
        if (config != null)
        {
            config.Close();
        }
        foreach (var r in rewards)
        {
            if (r.goal > Score)
            {
                continue;
            }

            if (r.paid && !isPurchased)
            {
                continue;
            }
            var isReceived = rewardPart.IsReceived(r.rewardIndex);

            if (!isReceived)
            {
                RewardProductEventData passData = rewardPart.rewards[r.rewardIndex];
                reward.rewardsData.AddRange(passData.pack.rewardsData);
                
                // Entries are split by type, but both lists are applied in the same receive
                // callback, non-shop entries first.
                if (IsShopReward(r))
                {
                    receiveOnClose.Add(r);
                }
                else
                {
                    receiveOnAnimEnd.Add(r);
                }
            }
        }

        if (reward.rewardsData.Count() > 0)
        {
            RewardsList rewardList = reward.GetRewardList(true);

            var dialogParams = new ReceiveRewardsDialogParams
            {
                rewardList = rewardList,
                titleText = Language.Get(RewardText.key, RewardText.sheetTitle),
                onReceiveReward = () =>
                {
                    for (int i = 0; i < receiveOnAnimEnd.Count; i++)
                    {
                        // Passing false applies the reward directly, without a dialog of its own
                        // for each entry.
                        ReciveReward(receiveOnAnimEnd[i], null, false);
                    }

                    for (int i = 0; i < receiveOnClose.Count; i++)
                    {
                        ReciveReward(receiveOnClose[i], null, false);
                    }
                    onComplete?.Invoke();
                }
            };

            Action<PopupCallbackParameters> callback = (x) =>
            {
                // The number of reward packs is used as the cutscene level, which is the same
                // value ReciveReward uses once every reward is collected.
                TryPlayCutsene(rewardPart.rewards.Count);
            };
            // Passing true routes the combined dialog through the shop-reward scene and connection
            // rules.
            TryReceiveReward(true, callback, dialogParams);
        }
        else
        {
            // With nothing left to claim, the final cutscene and onComplete still run, subject to
            // the same scene and connection check.
            TryReceiveAllRewards(() =>
            {
                TryPlayCutsene(rewardPart.rewards.Count);
                onComplete?.Invoke();
            });
        }
    }

    /// <summary>
    /// Converts the entry's rewardIndex into its position in rewards and reads the pack at that
    /// position. Because All returns true for an empty sequence, an empty pack counts as a shop
    /// reward.
    /// </summary>
    private bool IsShopReward(BattlePassRewardData rewardData)
    {
        var indexInRewards = rewards.FindIndex(x => x.rewardIndex == rewardData.rewardIndex);
        var rewardPart = EventItem.GetPart<RewardProductPart>();
        return rewardPart.rewards[indexInRewards].pack.rewardsData.All(x => x.Source.GetRewardType() == RewardType.ShopItem || x.Source.GetRewardType() == RewardType.MultiShopReward);
    }

    /// <summary>
    /// Claims one entry. An unknown rewardIndex or an already received entry does nothing. With
    /// showRewardDialog false, the entry is granted at once.
    /// </summary>
    public void ReciveReward(BattlePassRewardData rewardData, Action callback = null, bool showRewardDialog = true)
    {
        var indexInRewards = rewards.FindIndex(x => x.rewardIndex == rewardData.rewardIndex);
        if (indexInRewards <= -1)
        {
            return;
        }

        var rewardPart = EventItem.GetPart<RewardProductPart>();
        var isReceived = rewardPart.IsReceived(indexInRewards);
        if (!isReceived)
        {
            if (showRewardDialog)
            {
                var dialogParams = new ReceiveRewardsDialogParams();
                dialogParams.endPointRewardType = RewardType.Undefined;
                dialogParams.rewardList = rewardPart.rewards[indexInRewards].pack.GetRewardList(false);
                // Non-shop rewards are granted as soon as the dialog fires its receive step.
                dialogParams.onReceiveReward = () =>
                {
                    if (!IsShopReward(rewardData))
                    {
                        rewardPart.ApplyReward(rewardData.rewardIndex);
                        _eventItem.IsAllRewardsCollected = rewardPart.IsAllRewardsReceived();
                        TrackProductMovement(rewardData);
                    }
                };

                // A shop reward is granted only after the cutscene keyed by its rewardIndex
                // closes. The callback is invoked only on the non-shop branch.
                Action<PopupCallbackParameters> onDialogClose = x =>
                {
                    if (IsShopReward(rewardData))
                    {
                        void PlayCutscene()
                        {
                            rewardPart.ApplyReward(rewardData.rewardIndex);
                            _eventItem.IsAllRewardsCollected = rewardPart.IsAllRewardsReceived();
                            TrackProductMovement(rewardData);
                            
                            // Once the last reward is collected, the final cutscene plays, using
                            // the pack count as its level.
                            if (_eventItem.IsAllRewardsCollected)
                            {
                                TryPlayCutsene(rewardPart.rewards.Count);
                            }
                        }

                        TryPlayCutsene(rewardData.rewardIndex, PlayCutscene);
                    }
                    else
                    {
                        callback?.Invoke();
                    }
                };
                // The shop flag decides whether the dialog must pass the garden-scene check.
                TryReceiveReward(IsShopReward(rewardData), onDialogClose, dialogParams);
            }
            else
            {
                rewardPart.ApplyReward(rewardData.rewardIndex);
                _eventItem.IsAllRewardsCollected = rewardPart.IsAllRewardsReceived();
                TrackProductMovement(rewardData);
            }
        }
    }

    public override void OnGameEvent(GameEventArgs args)
    {
        switch (args.eventType)
        {
            // The event id is read as a cutscene number; a non-numeric id becomes -1.
            case GameEventType.MultiShopRewardReceived:
                // будем проигрывать кат-сцену если была покупка с премиального магазина
                var multiShopRewardRecievedArgs = args as MultiShopRewardReceivedGameEventArgs;
                var dialogNumber = -1;
                if (!int.TryParse(multiShopRewardRecievedArgs.id, out dialogNumber))
                {
                    dialogNumber = -1;
                }
                TryPlayCutsene(dialogNumber);
                break;
        }
    }

    /// <summary>
    /// Does nothing when the event has no CutscenesPart, and then onClose is never invoked. The
    /// shop branch of ReciveReward defers ApplyReward to onClose, so it relies on that part being
    /// present.
    /// </summary>
    private void TryPlayCutsene(int level, Action onClose = null)
    {
        var cutscenesPart = EventItem.GetPart<CutscenesPart>();
        if (cutscenesPart != null)
        {
            cutscenesPart.PlayCutScene(level, onClose);
        }
    }

    private void TrackProductMovement(BattlePassRewardData rewardData)
    {
        var rewardPart = EventItem.GetPart<RewardProductPart>();
        var passData = rewardPart.rewards[rewardData.rewardIndex];
        var analytics = EventItem.GetPart<SpecialEvents.Analytics.BattlePassAnalyticsPart>();
        // analytics is tested with Unity's object truth check.
        if (passData != null && analytics)
        {
            // Free stages are shifted down by the goal count. With 15 goals, a free entry with
            // rewardIndex 17 reports stage 2, and a paid entry with rewardIndex 4 reports stage 4.
            var stage = rewardData.paid ? rewardData.rewardIndex : (rewardData.rewardIndex - Goals.Count);
            analytics.TrackProductMovement(passData, stage, rewardData.paid);
        }
    }
    #endregion

    public bool IsRewardReceived(int rewardIndex)
    {
        var rewardPart = EventItem.GetPart<RewardProductPart>();
        return rewardPart.IsReceived(rewardIndex);
    }

    /// <summary>
    /// A non-shop dialog opens in any scene. A shop dialog opens directly only in the garden scene;
    /// elsewhere it opens a redirect only when CheckInternet passes, and otherwise nothing is
    /// opened.
    /// </summary>
    private void TryReceiveReward(bool shopReward, Action<PopupCallbackParameters> onClose, ReceiveRewardsDialogParams dialogParams)
    {
        if (shopReward)
        {
            if (GameManager.SceneModule.CurrentScene.Equals("GardenScene"))
            {
                ManagerLocator.Get<IDialogManager>().Open<ReceiveRewardAnimationDialog>("ReceiveRewardAnimationDialog", onClose, dialogParams);
                var config = EventItem.GetEventDialog();
                if (config != null)
                {
                    config.Close();
                }
            }
            else if (CheckInternet())
            {
                // The command carries the dialog parameters, so the reward dialog opens when the
                // redirect runs it.
                ICommand command = new OpenReceiveRewardDialogCommand("ReceiveRewardAnimationDialog", false, onClose, dialogParams);
                string description = Language.Get(RedirectText.key, RedirectText.sheetTitle);
                System.Action<PopupCallbackParameters> callback = x =>
                {
                    // The event window is closed only if the player accepts the redirect.
                    if (x.CallbackType == PopupCallbackType.Accepted)
                    {
                        var config = EventItem.GetEventDialog();
                        if (config != null)
                        {
                            config.Close();
                        }
                    }
                };
                ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("RedirectToSceneDialog", callback, new object[] { command, description });
            }
        }
        else
        {
            ManagerLocator.Get<IDialogManager>().Open<ReceiveRewardAnimationDialog>("ReceiveRewardAnimationDialog", onClose, dialogParams);
        }
    }

    /// <summary>
    /// Same scene and connection gate as TryReceiveReward, but the redirect carries a command that
    /// invokes the given action.
    /// </summary>
    private void TryReceiveAllRewards(Action action)
    {
        if (GameManager.SceneModule.CurrentScene.Equals("GardenScene"))
        {
            action?.Invoke();
        }
        else if (CheckInternet())
        {
            ICommand command = new InvokeActionCommand(action);
            string description = Language.Get(RedirectText.key, RedirectText.sheetTitle);
            System.Action<PopupCallbackParameters> callback = x =>
            {
                if (x.CallbackType == PopupCallbackType.Accepted)
                {
                    var config = EventItem.GetEventDialog();
                    if (config != null)
                    {
                        config.Close();
                    }
                }
            };
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("RedirectToSceneDialog", callback, new object[] { command, description });
        }
    }

    /// <summary>
    /// Requires both the game server and Unity's reachability check. On failure it shows a
    /// no-connection dialog and reports the popup to analytics.
    /// </summary>
    private bool CheckInternet()
    {
        if (!GameServer.Instance.IsOnline()
            || Application.internetReachability == NetworkReachability.NotReachable)
        {
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("IslandNoConnectionDialog", null);
            // Uses an empty track id when the event has no analytics part.
            var trackId = this.EventItem.GetPart<SpecialEvents.Analytics.BattlePassAnalyticsPart>() == null ? string.Empty : this.EventItem.GetPart<SpecialEvents.Analytics.BattlePassAnalyticsPart>().SourceId;

            EventManager.Instance.Call<IIslandAnalytics>(x => x.OnIslandInternetPopUp(EventItem.popupName, trackId));
            return false;
        }
        return true;
    }

    #region Debug

    [ContextMenu("Count up items (prod)")]
    private void CountUp()
    {
        // Goals are assigned by position and wrap around the table, so with 30 entries, entries 0
        // and 15 both get 10. maxProgress becomes 1300.
        var goals = new int[] {10, 40, 70, 100, 150, 250, 350, 450, 550, 650, 750, 850, 1000, 1150, 1300};
        for (int i = 0; i < rewards.Count; i++)
        {
            rewards[i].rewardIndex = i;
            rewards[i].goal = goals[i % goals.Length];
        }

        maxProgress = goals.Last();
    }

    [ContextMenu("Count up items (test)")]
    private void CountUpTest()
    {
        for (int i = 0; i < rewards.Count; i++)
        {
            rewards[i].rewardIndex = i;
            // Each half of the list repeats the same goals. With 10 entries, the goals are 5, 10,
            // 15, 20, 25 twice, and maxProgress is 25.
            rewards[i].goal = (i % (rewards.Count / 2)) * 5 + 5;
        }

        maxProgress = rewards.Count / 2 * 5;
    }

    [ContextMenu("Receive all rewards")]
    private void ReceiveAllContexMenu()
    {
        ReceiveAllRewards();
    }
    #endregion
}
