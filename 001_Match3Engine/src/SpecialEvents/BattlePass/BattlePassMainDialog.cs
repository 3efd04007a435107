/*
 * Main screen of a battle pass event. OnOpen looks up the event's pass, reward and analytics parts
 * and builds one reward element per pass reward in a free or paid grid. It then sets up the
 * progress bar and scrolls toward the current goal; when the scroll ends, it plays the ready
 * effect for goals reached since the last view. Opening, claims and buying the pass are reported
 * to the analytics part, and each button closes this screen.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Actions;
using DG.Tweening;
using ControlledLayout;
using SpecialEvents.Analytics;

namespace SpecialEvents.BattlePass
{
    public class BattlePassMainDialog : BaseDialogEventDialog<BattlePassEventItem>
    {
        [SerializeField] protected string _buyPassDialogName;
        /// <summary>
        /// Near the end of the goal list the scroll goes to the far end instead of placing the
        /// current goal proportionally; see InitElements.
        /// </summary>
        [SerializeField] protected int _elementsToClamp = 4;
        [SerializeField] protected TextMeshProUGUI _currentScoreText;

        [Header("Scroll")]
        [SerializeField] protected ScrollRect _scroll;
        [SerializeField] protected float _scrollDuration = 0.3f;

        [Header("Rewards View")]
        public UIBattlePassRewardElement freeRewardElementTemplate;
        public UIBattlePassRewardElement paidRewardElementTemplate;
        public UIControlledGrid freeGrid;
        public UIControlledGrid paidGrid;
        public UIProgress progressBar;
        public GameObject buyEliteButton;

        [Header("VFX")]
        public CompareType compareType;
        public float scrollPosToHideRewardVFX;
        public GameObject rewardVFX;
        public bool debugPosition;

        [Header("Cheats")]
        [SerializeField] protected Button _cheatsButton;
        [SerializeField] protected BattlePassCheats _cheats;

        protected BattlePassPart battlePassPart;
        protected RewardProductPart rewardPart;
        protected BattlePassAnalyticsPart analyticsPart;

        protected System.Collections.Generic.List<UIBattlePassRewardElement> rewardElements = new System.Collections.Generic.List<UIBattlePassRewardElement>();

        protected override void OnOpen(object[] param)
        {
            base.OnOpen(param);

            battlePassPart = _specialEvent.GetPart<BattlePassPart>();
            rewardPart = _specialEvent.GetPart<RewardProductPart>();
            analyticsPart = _specialEvent.GetPart<BattlePassAnalyticsPart>();

            InitCheats();

            if (battlePassPart == null)
            {
                Debug.LogError("battlePassPart is null");
            }

            UpdateBuyElitePassButton();
            InitElements();

            _currentScoreText.text = _specialEvent.Score.ToString();

            // The auto flag comes from the open parameters; null parameters count as a manual
            // open.
            analyticsPart.TrackWindow(_openParams != null && _openParams.auto, BattlePassWindowTrigger.Open, 0);
        }

        protected void InitCheats()
        {
            if (_cheats != null && _cheatsButton != null)
            {
                _cheats.Init(_specialEvent, this, _cheatsButton.gameObject);
            }
        }

        protected void UpdateBuyElitePassButton()
        {
            buyEliteButton.SetActive(!battlePassPart.IsPurchased);
        }

        public void InitElements()
        {
            if (battlePassPart != null)
            {
                InitRewards();
                InitMultiProgressBar(_openParams != null && _openParams.auto);
                
                if (_specialEvent.Score > 0)
                {
                    // With 20 goals and the default clamp of 4, a current index above 16 scrolls
                    // to 1, the right end, while index 8 scrolls to 8 / 20 = 0.4.
                    var normalizedPosition = battlePassPart.GetCurrentGoalIndex() > battlePassPart.Goals.Count - _elementsToClamp ? 1 : (float)battlePassPart.GetCurrentGoalIndex() / battlePassPart.Goals.Count;
                    ScrollToNormalized(normalizedPosition, UpdateRewards, _scrollDuration);
                }
                else
                {
                    // With no score the view returns to the start quickly and still runs
                    // UpdateRewards afterwards.
                    ScrollToNormalized(0, UpdateRewards, 0.1f);
                }
            }
        }

        public void InitRewards()
        {
            Clear();

            for (int i = 0; i < battlePassPart.rewards.Count; i++)
            {
                InstantiateRewardElement(battlePassPart.rewards[i]);
            }

            // Layout is computed once after all children are added, then each element sets its
            // state from the current score.
            freeGrid.CalculateLayout();
            paidGrid.CalculateLayout();

            foreach (var item in rewardElements)
            {
                item.UpdateElement();
            }
        }

        public void UpdateRewardVFX(Vector2 value)
        {
            if (rewardVFX != null && _scroll != null)
            {
                switch (compareType)
                {
                    case CompareType.Greater:
                        // Visibility follows a comparison of the scroll position with value.x
                        // chosen by compareType; any other compareType leaves it unchanged.
                        rewardVFX.gameObject.SetActive(_scroll.horizontalNormalizedPosition > value.x);
                        break;

                    case CompareType.Equal:
                        rewardVFX.gameObject.SetActive(_scroll.horizontalNormalizedPosition == value.x);
                        break;

                    case CompareType.Less:
                        rewardVFX.gameObject.SetActive(_scroll.horizontalNormalizedPosition < value.x);
                        break;

                    default:
                        break;
                }

                if (debugPosition)
                {
                    Debug.LogFormat("{0}", value.x);
                }
            }
        }

        protected virtual void InstantiateRewardElement(BattlePassPart.BattlePassRewardData rewardData)
        {
            var paid = rewardData.paid;
            var template = paid ? paidRewardElementTemplate : freeRewardElementTemplate;
            var grid = paid ? paidGrid : freeGrid;
            var instance = this.InstantiateClone(template, grid.transform, Sibling.SetAsLastSibling);

            grid.AddChild(instance.transform as RectTransform);
            rewardElements.Add(instance);

            // The element reports the claimed reward index plus one, which is turned into an
            // analytics stage.
            instance.Init(battlePassPart, x =>
            {
                TrackRewardClaim(paid, x);
            }, rewardData, rewardPart.rewards[rewardData.rewardIndex].pack);
        }

        private void TrackRewardClaim(bool paid, int stage)
        {
            var type = paid ? BattlePassWindowTrigger.Pay : BattlePassWindowTrigger.Free;
            // Free stages are shifted down by the goal count: with 20 goals, a free claim reported
            // as 23 is tracked as stage 3, while paid stages pass through unchanged.
            stage = paid ? stage : stage - battlePassPart.Goals.Count;
            analyticsPart.TrackWindow(_openParams != null && _openParams.auto, type, stage);
        }

        public void UpdateRewards()
        {
            var current = battlePassPart.GetCurrentGoalIndex();
            var last = battlePassPart.LastShownGoalIndex;
            // Runs only when both indices are valid and progress has moved since the last view.
            // For last 2 and current 5, the loop fires onReady for elements of goals 2 through 5,
            // including the goal already shown. Storing current keeps those goals from playing
            // again.
            if (current >= 0 && last >= 0 && current > last)
            {
                for (int i = last; i <= current; i++)
                {
                    var elements = rewardElements.FindAll(x => x.RewardData.goal == battlePassPart.Goals[i]);
                    elements.ForEach(x => x.onReady.InvokeNullable());
                }

                battlePassPart.LastShownGoalIndex = current;
            }
        }

        private void Clear()
        {
            freeGrid.ClearAndDestroyChilds();
            paidGrid.ClearAndDestroyChilds();
            rewardElements.Clear();
        }

        public void ScrollToNormalized(float value, System.Action onComplete, float scrollTime, bool delay = true)
        {
            // The layout is rebuilt first so the normalized position is measured against the
            // content's current size.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_scroll.transform as RectTransform);

            // By default the tween waits _scrollDuration before moving, so InitElements with a
            // score takes 0.3 s of delay plus 0.3 s of scrolling with the defaults.
            var tween = DOTween.To(() => _scroll.horizontalNormalizedPosition, x => _scroll.horizontalNormalizedPosition = x, value, scrollTime).SetDelay(!delay ? 0 : _scrollDuration);
            tween.OnComplete(() =>
            {
                // The scroll may be gone when the tween ends; otherwise the final position is set
                // exactly and the callback runs.
                if (_scroll != null)
                {
                    _scroll.horizontalNormalizedPosition = value;
                    onComplete.InvokeNullable();
                }
            });
        }

        protected void InitMultiProgressBar(bool animate)
        {
            // Only a multi-progress-bar controller is set up, from the goals and current score;
            // SetData also runs when animate is true.
            var controller = progressBar as UIMultiProgressBarController;
            if (controller != null)
            {
                var checkpoints = battlePassPart.Goals;
                controller.Init(checkpoints, _specialEvent.Score);

                if (animate)
                {
                    controller.SetData(_specialEvent.Score);
                }
            }
        }

        public override void OnAcceptButtonClick()
        {
            if (IsOpened)
            {
                GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow();
                Close();
            }
        }

        public override void OnDeclineButtonClick()
        {
            if (IsOpened)
            {
                // Clearing IsOpened first makes a second click fall through the guard before the
                // base decline and the event disabling run.
                IsOpened = false;
                base.OnDeclineButtonClick();
                
                Match3Engine.LevelLoadController.DisableEvent();
            }
        }

        public virtual void OnInfoButtonClick()
        {
            // The info popup opens ahead of the queue and reopens the event's popup from its
            // callback, while this screen closes.
            ManagerLocator.Get<IDialogManager>().OpenBeforeQueue<BaseDialog>(_specialEvent.infoPopupName, x => _specialEvent.ShowPopup());
            Close();
        }

        public virtual void OnPurchaseElitePassClick()
        {
            if(!_specialEvent.IsUserHasElitePass())
            {
                // The purchase is tracked only if the user owns the pass when the buy-pass
                // dialog's callback runs.
                ManagerLocator.Get<IDialogManager>().OpenBeforeQueue<BaseDialog>(_buyPassDialogName, x =>
                {
                    if (_specialEvent.IsUserHasElitePass())
                    {
                        analyticsPart.TrackWindow(_openParams != null && _openParams.auto, BattlePassWindowTrigger.BattlePass, 0);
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
