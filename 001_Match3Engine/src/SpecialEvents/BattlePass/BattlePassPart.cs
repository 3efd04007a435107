/*
 * Manages the battle pass reward track. It derives the sorted goal thresholds from the reward
 * list, reads and writes the score through the event item, and claims rewards through the event's
 * RewardProductPart, either one at a time with ReciveReward or in bulk with ReceiveAllRewards.
 * Rewards are shown in ReceiveRewardAnimationDialog. A reward whose items are all shop items is
 * shown there directly only in "GardenScene"; in other scenes, with a connection, a redirect
 * dialog carries the reward opening along as a command. Claims can trigger CutscenesPart cutscenes
 * and report to BattlePassAnalyticsPart, and editor context menus fill goals and indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Products;
using SpecialEvents.Analytics;
using UnityEngine;

namespace SpecialEvents.BattlePass
{
    public class BattlePassPart : EventPart
    {
        /// <summary>
        /// In the shown code, only the context menu tools below assign this.
        /// </summary>
        public int maxProgress;
        public List<BattlePassRewardData> rewards;
        public ProductRewardPack finalPackTemplate;
        public LocalizationData RewardText;
        public LocalizationData RedirectText;

        /// <summary>
        /// One step of the track: paid steps need the elite pass, goal is the score that unlocks
        /// it, and rewardIndex selects the entry in RewardProductPart.rewards.
        /// </summary>
        [Serializable]
        public class BattlePassRewardData
        {
            public bool paid;
            public int goal;
            public int rewardIndex;
        }

        /// <summary>
        /// No storage of its own; reads and writes the event item's score.
        /// </summary>
        public int Score
        {
            get => _eventItem.Score;
            set => _eventItem.Score = value;
        }

        public bool IsPurchased => _eventItem.IsUserHasElitePass();
        /// <summary>
        /// Built in OnInit from the distinct reward goals in ascending order, so paid and free
        /// steps that share a goal make one entry: goals 40, 10, 10 give [10, 40].
        /// </summary>
        public List<int> Goals { get; private set; }
        public int LastShownGoalIndex { get; set; }
        private IScorableEvent _eventItem;

        /// <summary>
        /// Must run before any goal lookup or claim, since Goals and _eventItem are set only here.
        /// </summary>
        public override void OnInit()
        {
            Goals = rewards.Select(x => x.goal).Distinct().ToList();
            Goals.Sort();
            _eventItem = EventItem as IScorableEvent;
        }

        public int GetCurrentGoalIndex()
        {
            return GetGoalIndex(Score);
        }

        /// <summary>
        /// Scans from the highest goal down and returns the index of the highest goal not above
        /// score. With Goals [10, 40, 70], score 55 gives 1, score 70 gives 2, and score 5 gives
        /// -1.
        /// </summary>
        public int GetGoalIndex(int score)
        {
            for (int i = Goals.Count - 1; i >= 0; i--)
            {
                if (Goals[i] <= score)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Closes the event dialog, then gathers every reached reward (goal ≤ Score) that is not
        /// yet received, skipping paid ones when the user lacks the elite pass. Their pack items
        /// are merged into one display pack and split into shop and non-shop lists. If anything was
        /// gathered, one dialog shows it all and applies each reward without its own dialog before
        /// calling onComplete. Otherwise TryReceiveAllRewards gates the cutscene and onComplete on
        /// the scene and the connection.
        /// </summary>
        public void ReceiveAllRewards(Action onComplete = null)
        {
            var rewardPart = EventItem.GetPart<RewardProductPart>();
            var receiveOnAnimEnd = new List<BattlePassRewardData>();
            var receiveOnClose = new List<BattlePassRewardData>();
            // The rewards below are appended to a clone, so the finalPackTemplate asset keeps its
            // own list.
            var packToReceive = UnityEngine.Object.Instantiate(finalPackTemplate);
            var userHasElite = IsPurchased;
            var dialog = EventItem.GetEventDialog();
            if (dialog != null)
            {
                dialog.Close();
            }
            foreach (var reward in rewards)
            {
                if (reward.goal > Score)
                {
                    continue;
                }
                if (reward.paid && !userHasElite)
                {
                    continue;
                }

                var isReceived = rewardPart.IsReceived(reward.rewardIndex);
                if (!isReceived)
                {
                    var rewardPackData = rewardPart.rewards[reward.rewardIndex];
                    packToReceive.rewardsData.AddRange(rewardPackData.pack.rewardsData);
                    if (IsShopReward(reward))
                    {
                        receiveOnClose.Add(reward);
                    }
                    else
                    {
                        receiveOnAnimEnd.Add(reward);
                    }
                }
            }

            // Shop rewards among the gathered ones make the whole bulk claim follow the shop path
            // in TryReceiveReward.
            if (packToReceive.rewardsData.Count() > 0)
            {
                var rewardList = packToReceive.GetRewardList(true);
                var receiveDialogParams = new ReceiveRewardsDialogParams
                {
                    rewardList = rewardList,
                    titleText = Language.Get(RewardText.key, RewardText.sheetTitle),
                    onReceiveReward = (() =>
                    {
                        for (int i = 0; i < receiveOnAnimEnd.Count; i++)
                        {
                            ReciveReward(receiveOnAnimEnd[i], null, false);
                        }

                        for (int i = 0; i < receiveOnClose.Count; i++)
                        {
                            ReciveReward(receiveOnClose[i], null, false);
                        }

                        onComplete.InvokeNullable();
                    })
                };

                Action<PopupCallbackParameters> action = (x) =>
                {
                    // Plays the cutscene numbered by the count of reward products, the same number
                    // ReciveReward plays once all rewards are collected.
                    TryPlayCutsene(rewardPart.rewards.Count);
                };

                TryReceiveReward(receiveOnClose.Count > 0, action, receiveDialogParams);
            }
            else
            {
                TryReceiveAllRewards(() =>
                {
                    TryPlayCutsene(rewardPart.rewards.Count);
                    onComplete.InvokeNullable();
                });
            }
        }

        /// <summary>
        /// Finds the position in rewards whose rewardIndex matches and reads the RewardProductPart
        /// entry at that position. Returns true only if every item in that pack is a ShopItem or
        /// MultiShopReward; because All is true on an empty sequence, an empty pack also counts as
        /// a shop reward.
        /// </summary>
        private bool IsShopReward(BattlePassRewardData rewardData)
        {
            var rewardIndex = rewards.FindIndex(x => x.rewardIndex == rewardData.rewardIndex);
            var rewardPart = EventItem.GetPart<RewardProductPart>();
            return rewardPart.rewards[rewardIndex].pack.rewardsData.All(x =>
                x.Source.GetRewardType() == RewardType.ShopItem ||
                x.Source.GetRewardType() == RewardType.MultiShopReward);
        }

        /// <summary>
        /// Does nothing when rewardData is not in rewards or is already received. With
        /// showRewardDialog false, it applies the reward at once, refreshes IsAllRewardsCollected
        /// and tracks analytics. With the dialog, a non-shop reward is applied from the dialog's
        /// receive callback and callback runs when the dialog closes. A shop reward is applied only
        /// after the dialog closes and the cutscene for its rewardIndex ends, and the collective
        /// cutscene follows if everything is then collected.
        /// </summary>
        public void ReciveReward(BattlePassRewardData rewardData, Action callback = null, bool showRewardDialog = true)
        {
            var rewardIndex = rewards.FindIndex(x => x.rewardIndex == rewardData.rewardIndex);
            if (rewardIndex > -1)
            {
                var rewardPart = EventItem.GetPart<RewardProductPart>();
                var isReceived = rewardPart.IsReceived(rewardIndex);
                if (!isReceived)
                {
                    if (showRewardDialog)
                    {
                        var receiveDialogParams = new ReceiveRewardsDialogParams
                        {
                            endPointRewardType = RewardType.Undefined,
                            rewardList = rewardPart.rewards[rewardIndex].pack.GetRewardList(false),
                            onReceiveReward = () =>
                            {
                                if (!IsShopReward(rewardData))
                                {
                                    rewardPart.ApplyReward(rewardData.rewardIndex);
                                    _eventItem.IsAllRewardsCollected = rewardPart.IsAllRewardsReceived();
                                    TrackProductMovement(rewardData);
                                }
                            }
                        };
                        Action<PopupCallbackParameters> action = (x) =>
                        {
                            if (IsShopReward(rewardData))
                            {
                                TryPlayCutsene(rewardData.rewardIndex, () =>
                                {
                                    rewardPart.ApplyReward(rewardData.rewardIndex);
                                    _eventItem.IsAllRewardsCollected = rewardPart.IsAllRewardsReceived();
                                    TrackProductMovement(rewardData);
                                    if (_eventItem.IsAllRewardsCollected)
                                    {
                                        TryPlayCutsene(rewardPart.rewards.Count);
                                    }
                                });
                            }
                            else
                            {
                                callback.InvokeNullable();
                            }
                        };

                        TryReceiveReward(IsShopReward(rewardData), action, receiveDialogParams);
                    }
                    else
                    {
                        rewardPart.ApplyReward(rewardData.rewardIndex);
                        _eventItem.IsAllRewardsCollected = rewardPart.IsAllRewardsReceived();
                        TrackProductMovement(rewardData);
                    }
                }
            }
        }

        public override void OnGameEvent(GameEventArgs args)
        {
            var eventType = args.eventType;
            switch (eventType)
            {
                case GameEventType.MultiShopRewardReceived:
                {
                    // Ids that fail to parse fall back to -1 before being passed on as a cutscene
                    // number.
                    var multiShopRewardReceivedGameEventArgs = (args as MultiShopRewardReceivedGameEventArgs);
                    var index = -1;
                    if (!int.TryParse(multiShopRewardReceivedGameEventArgs.id, out index))
                    {
                        index = -1;
                    }
                    TryPlayCutsene(index);
                    return;
                }
            }
        }

        /// <summary>
        /// Without a CutscenesPart, onClose runs at once, so chains that wait for a cutscene, such
        /// as applying a shop reward, still complete.
        /// </summary>
        private void TryPlayCutsene(int level, Action onClose = null)
        {
            var cutscenesPart = EventItem.GetPart<CutscenesPart>();
            if (cutscenesPart != null)
            {
                cutscenesPart.PlayCutScene(level, onClose);
            }
            else
            {
                onClose.InvokeNullable();
            }
        }

        /// <summary>
        /// Paid rewards report rewardIndex as their position, while free ones subtract Goals.Count:
        /// with 15 goals, a free reward at rewardIndex 17 reports position 2.
        /// </summary>
        private void TrackProductMovement(BattlePassRewardData rewardData)
        {
            var rewardProductPart = EventItem.GetPart<RewardProductPart>();
            var rewardProduct = rewardProductPart.rewards[rewardData.rewardIndex];
            var analyticsPart = EventItem.GetPart<BattlePassAnalyticsPart>();
            if (rewardProduct != null && analyticsPart)
            {
                var position = rewardData.paid
                    ? rewardData.rewardIndex
                    : rewardData.rewardIndex - Goals.Count;
                analyticsPart.TrackProductMovement(rewardProduct, position, rewardData.paid);
            }
        }

        public bool IsRewardReceived(int rewardIndex)
        {
            RewardProductPart rewardPart = EventItem.GetPart<RewardProductPart>();
            return rewardPart.IsReceived(rewardIndex);
        }

        /// <summary>
        /// Non-shop rewards open the animation dialog in any scene. Shop rewards open it directly
        /// in "GardenScene" and then close the event dialog. In other scenes a connection is
        /// required, and the redirect dialog receives an OpenReceiveRewardDialogCommand built from
        /// the same parameters; accepting it closes the event dialog. Offline, only the
        /// no-connection dialog appears, and onClose does not run.
        /// </summary>
        private void TryReceiveReward(bool shopReward, Action<PopupCallbackParameters> onClose,
            ReceiveRewardsDialogParams dialogParams)
        {
            if (shopReward)
            {
                if (GameManager.SceneModule.CurrentScene.Equals("GardenScene"))
                {
                    ManagerLocator.Get<IDialogManager>()
                        .Open<ReceiveRewardAnimationDialog>("ReceiveRewardAnimationDialog", onClose, dialogParams);
                    var dialog = EventItem.GetEventDialog();
                    if (dialog != null)
                    {
                        dialog.Close();
                    }
                }
                else if (CheckInternet())
                {
                    ICommand command = new OpenReceiveRewardDialogCommand("ReceiveRewardAnimationDialog", false,
                        onClose, dialogParams);
                    string message = Language.Get(RedirectText.key, RedirectText.sheetTitle);
                    ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("RedirectToSceneDialog",
                        x =>
                        {
                            if (x.CallbackType == PopupCallbackType.Accepted)
                            {
                                var dialog = EventItem.GetEventDialog();
                                if (dialog != null)
                                {
                                    dialog.Close();
                                }
                            }
                        }, 
                        command, message);
                }
            }
            else
            {
                ManagerLocator.Get<IDialogManager>()
                    .Open<ReceiveRewardAnimationDialog>("ReceiveRewardAnimationDialog", onClose, dialogParams);
            }
        }

        /// <summary>
        /// Runs action immediately in "GardenScene"; in other scenes, once the connection check
        /// passes, it wraps action in an InvokeActionCommand for the redirect dialog. When offline,
        /// action is never called.
        /// </summary>
        private void TryReceiveAllRewards(Action action)
        {
            if (GameManager.SceneModule.CurrentScene.Equals("GardenScene"))
            {
                action.InvokeNullable();
            }
            else if (CheckInternet())
            {
                ICommand command = new InvokeActionCommand(action);
                string message = Language.Get(RedirectText.key, RedirectText.sheetTitle);
                ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("RedirectToSceneDialog",
                    x =>
                    {
                        if (x.CallbackType == PopupCallbackType.Accepted)
                        {
                            var dialog = EventItem.GetEventDialog();
                            if (dialog != null)
                            {
                                dialog.Close();
                            }
                        }
                    },
                    command, message);
            }
        }

        /// <summary>
        /// Requires both the game server to report online and Unity to see some reachability. On
        /// failure it opens the no-connection dialog and reports the popup name with the analytics
        /// SourceId, or an empty id when the event has no analytics part.
        /// </summary>
        private bool CheckInternet()
        {
            if (!GameServer.Instance.IsOnline() ||
                Application.internetReachability == NetworkReachability.NotReachable)
            {
                ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("IslandNoConnectionDialog");
                var buttonId = EventItem.GetPart<BattlePassAnalyticsPart>() != null
                    ? EventItem.GetPart<BattlePassAnalyticsPart>().SourceId
                    : string.Empty;
                EventManager.Instance.Call<IIslandAnalytics>(x => x.OnIslandInternetPopUp(EventItem.popupName, buttonId));
                return false;
            }

            return true;
        }

        [ContextMenu("Count up items (prod)")]
        void CountUp()
        {
            // Sets each rewardIndex to its list position and cycles the 15 goals, so with 30
            // rewards, items 15 to 29 reuse goals 10 through 1300; maxProgress becomes 1300.
            var goals = new int[]
                {10, 40, 70, 100, 150, 250, 350, 450, 550, 650, 750, 850, 1000, 1150, 1300};
            for (int i = 0; i < rewards.Count; i++)
            {
                rewards[i].rewardIndex = i;
                rewards[i].goal = goals[i % goals.Length];
            }

            maxProgress = goals[goals.Length - 1];
        }

        [ContextMenu("Count up items (test)")]
        void CountUpTest()
        {
            // Splits the list into two halves with goals 5, 10, 15 and so on: 10 rewards give
            // goals 5 to 25 twice and a maxProgress of 25.
            for (int i = 0; i < rewards.Count; i++)
            {
                rewards[i].rewardIndex = i;
                rewards[i].goal = ((i % (rewards.Count / 2)) * 5) + 5;
            }

            maxProgress = (rewards.Count / 2) * 5;
        }

        /// <summary>
        /// Editor menu entry that runs the bulk claim with no completion callback.
        /// </summary>
        [ContextMenu("Receive all rewards")]
        void ReceiveAllContexMenu()
        {
            ReceiveAllRewards();
        }
    }
}
