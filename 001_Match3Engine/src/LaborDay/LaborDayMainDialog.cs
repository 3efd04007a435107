/*
 * Main window of the event's battle pass. On open it takes the battle pass, reward and analytics
 * parts from the event, shows the buy button only while the elite pass is not owned, and rebuilds
 * one element per reward entry in the free or paid grid. It then tweens the horizontal scroll
 * toward the current goal, and only after the tween ends does UpdateRewards notify the elements of
 * goals reached since the last showing. Button handlers start the level, leave the event, open the
 * info popup or offer the elite pass purchase, closing this window as they do.
 */
using System;
using System.Collections.Generic;
using ControlledLayout;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LaborDay
{
    using BattlePassPart = SpecialEvents.BattlePass.BattlePassPart;

    public class LaborDayMainDialog : BaseDialogEventDialog<LaborDayEventItem>
    {
        #region ScrollView Fields
        [SerializeField] protected float _scrollDuration = 0.3f;
        #endregion

        [SerializeField] protected string _buyPassDialogName;
        [SerializeField] protected TextMeshProUGUI _currentScoreText;

        [Header("Scroll"), SerializeField] protected ScrollRect _scroll;
        #region Rewards View Fields

        [Header("Rewards View")] public UIBattlePassRewardElement freeRewardElementTemplate;
        public UIBattlePassRewardElement paidRewardElementTemplate;
        public UIControlledGrid freeGrid;
        public UIControlledGrid paidGrid;
        public UIProgress progressBar;

        public GameObject buyEliteButton;
        #endregion

        protected List<UIBattlePassRewardElement> rewardElements = new List<UIBattlePassRewardElement>();
        protected BattlePassPart battlePassPart;
        protected RewardProductPart rewardPart;
        protected SpecialEvents.Analytics.BattlePassAnalyticsPart analyticsPart;

        protected int lastShownScore;

        /// <summary>
        /// The battle pass and analytics parts are used later without a null guard, so the event
        /// must provide them.
        /// </summary>
        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);
            
            battlePassPart = _specialEvent.GetPart<BattlePassPart>();
            rewardPart = _specialEvent.GetPart<RewardProductPart>();
            analyticsPart = _specialEvent.GetPart<SpecialEvents.Analytics.BattlePassAnalyticsPart>();
            
            if (battlePassPart == null)
            {
                Debug.LogError("battlePassPart is null");
            }
            UpdateBuyElitePassButton();
            lastShownScore = _specialEvent.LastShownScore;

            InitElements();
            _currentScoreText.text = _specialEvent.Score.ToString();
            analyticsPart.TrackWindow(_openParams != null && _openParams.auto, SpecialEvents.Analytics.BattlePassWindowTrigger.Open, 0);
        }

        protected void UpdateBuyElitePassButton()
        {
            buyEliteButton.SetActive(!battlePassPart.IsPurchased);
        }
        
        #region BattlePass View
        /// <summary>
        /// Runs the rebuild, the optional multi-goal progress bar and then the scroll, whose
        /// completion triggers UpdateRewards.
        /// </summary>
        public void InitElements()
        {
            if (battlePassPart != null)
            {
                InitRewards();
                if (progressBar is UIMultiProgressBarController)
                {
                    InitMultiProgressBar();
                }

                if (_specialEvent.Score > 0)
                {
                    // The float cast keeps the division from truncating to zero. With goal index 3
                    // of 15 goals, the scroll target is 0.2.
                    ScrollToNormalized((float) battlePassPart.GetCurrentGoalIndex() / battlePassPart.Goals.Count, UpdateRewards, _scrollDuration);
                }
                else
                {
                    ScrollToNormalized(0f, UpdateRewards, 0.1f);
                }
            }
        }

        public void InitRewards()
        {
            // Clearing first keeps reopening from duplicating elements.
            Clear();

            for (var i = 0; i < battlePassPart.rewards.Count; i++)
            {
                InstantiateRewardElement(battlePassPart.rewards[i]);
            }

            // Layout is calculated before the elements update their views.
            freeGrid.CalculateLayout();
            paidGrid.CalculateLayout();
            
            foreach (var element in rewardElements)
            {
                element.UpdateElement();
            }
        }

        /// <summary>
        /// The paid flag picks both the template and the grid. Elements are appended as last
        /// sibling, so each grid keeps the order of rewards.
        /// </summary>
        protected virtual void InstantiateRewardElement(BattlePassPart.BattlePassRewardData rewardData)
        {
            var paid = rewardData.paid;
            var template = paid ? paidRewardElementTemplate : freeRewardElementTemplate;
            var grid = paid ? paidGrid : freeGrid;
            var rewardElement = this.InstantiateClone(template, grid.transform, Sibling.SetAsLastSibling);
            grid.AddChild(rewardElement.transform as RectTransform);
            rewardElements.Add(rewardElement);
            // The claim callback captures paid, so TrackRewardClaim knows which track the stage
            // belongs to.
            rewardElement.Init(battlePassPart, stage => TrackRewardClaim(paid, stage), rewardData, rewardPart.rewards[rewardData.rewardIndex].pack);
        }

        private void TrackRewardClaim(bool paid, int stage)
        {
            // Paid claims use trigger value 2 and free claims use 1. Free stages are shifted by
            // the goal count; with 15 goals, free stage 17 becomes 2.
            var windowTrigger = (SpecialEvents.Analytics.BattlePassWindowTrigger)(paid ? 2 : 1);
            stage = paid ? stage : (stage - battlePassPart.Goals.Count);
            analyticsPart.TrackWindow(_openParams != null && _openParams.auto, windowTrigger, stage);
        }

        /// <summary>
        /// Runs only when both indices are valid and the score has moved past the last shown goal.
        /// The range is inclusive at both ends: with last shown 2 and current 4, the elements at
        /// goals 2, 3 and 4 get onReady. The new index is then stored.
        /// </summary>
        public void UpdateRewards()
        {
            var goalIndex = battlePassPart.GetCurrentGoalIndex();
            var lastShownIndex = battlePassPart.LastShownGoalIndex;
            if (goalIndex >= 0 && lastShownIndex >= 0 && goalIndex > lastShownIndex)
            {
                for (var index = lastShownIndex; index <= goalIndex; index++)
                {
                    var goal = battlePassPart.Goals[index];
                    var items = rewardElements.FindAll(x => x.RewardData.goal == goal);
                    items.ForEach(x => x.onReady?.Invoke());
                }

                battlePassPart.LastShownGoalIndex = goalIndex;
            }
        }

        private void Clear()
        {
            freeGrid.ClearAndDestroyChilds();
            paidGrid.ClearAndDestroyChilds();

            rewardElements.Clear();
        }
        #endregion

        public void ScrollToNormalized(float value, Action onComplete, float scrollTime, bool delay = true)
        {
            // Rebuilding first makes the normalized position reflect the newly created content.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_scroll.transform as RectTransform);
            // Tweens over scrollTime, after a delay of _scrollDuration unless delay is false.
            DOTween.To(() => _scroll.horizontalNormalizedPosition, x => _scroll.horizontalNormalizedPosition = x,
                    value, scrollTime).SetDelay(delay ? _scrollDuration : 0f)
                .OnComplete(() =>
                {
                    // Skips the final snap and onComplete if the scroll view no longer exists when
                    // the tween ends.
                    if (_scroll != null)
                    {
                        _scroll.horizontalNormalizedPosition = value;
                        onComplete?.Invoke();
                    }
                });
        }

        protected void InitMultiProgressBar()
        {
            // Gives the bar the sorted distinct goals together with the current score.
            var progressBar = this.progressBar as UIMultiProgressBarController;
            var goals = battlePassPart.Goals;
            progressBar.Init(goals, _specialEvent.Score);
        }

        public override void OnAcceptButtonClick()
        {
            // кнопка продолжить
            if (IsOpened)
            {
                GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow(true, null);
                CloseImmideatly();
            }
        }

        public override void OnDeclineButtonClick()
        {
            if (IsOpened)
            {
                // Clearing IsOpened before the base handler makes repeated clicks do nothing.
                IsOpened = false;
                base.OnDeclineButtonClick();
                Match3Engine.LevelLoadController.DisableEvent();
            }
        }
        public virtual void OnInfoButtonClick()
        {
            // After the info popup closes, the event popup is shown again.
            ManagerLocator.Get<IDialogManager>().OpenBeforeQueue<BaseDialog>(_specialEvent.infoPopupName, (x) => { _specialEvent.ShowPopup(); });
            Close();
        }

        public virtual void OnPurchaseElitePassClick()
        {
            if (!_specialEvent.IsUserHasElitePass())
            {
                // The event is passed to the purchase dialog. The purchase is tracked only if the
                // elite pass is owned once that dialog closes.
                ManagerLocator.Get<IDialogManager>().OpenBeforeQueue<BaseDialog>(_buyPassDialogName, (x) =>
                {
                    if (_specialEvent.IsUserHasElitePass())
                    {
                        analyticsPart.TrackWindow(_openParams != null && _openParams.auto, SpecialEvents.Analytics.BattlePassWindowTrigger.BattlePass,0);
                    }
                }, _specialEvent);
                Close();
            }
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
