/*
 * Shows the daily-tasks goal and its reward beside the pre-level window or, in the match-3 state,
 * after a level, and runs the reward hand-out. OnOpen closes at once if the event has not started.
 * Otherwise it builds the goal and reward views and positions the panel. Outside match-3 it plays
 * the show animation; in match-3 it stays invisible (alpha 0) and queues itself on
 * CompleteLevelDialog. When the queue calls PlayRewardAnimation, each available reward flies to
 * the screen center and opens the receive-reward dialog, which applies the reward, sends analytics
 * and saves. Closing that dialog moves on to the next reward until none remain.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using CustomTween;
using DG.Tweening;
using Match3Engine;
using SpecialEvents.Analytics;
using TMPro;
using UnityEngine;
using UI.Window;
using Object = System.Object;
namespace DailyTasks
{
	public class DailyTaskPrelevelDialog : BaseDialogEventDialog<DailyTasksEventItem>, IDialogRewardAnimation
	{
        // The pre-level dialog (Match3LevelDialog) is the window of the level's tasks in this build.
        private const string PRE_LEVEL_WINDOW = "TasksForLevelAdvanced";

        [SerializeField] private TMP_Text _progressText;
        /// <summary>
        /// Tween set name passed to _lineTweenHelper.Play for the gift flight, both in the real
        /// flow and the context-menu preview.
        /// </summary>
        [SerializeField] private string _flyGiftSetName = "FlyGift";

        [Header("Roots")]
        [SerializeField] private RectTransform _goalRoot;
        [SerializeField] private RectTransform _rewardRoot;
        
        [Header("Input Blocker")]
        [SerializeField] private GameObject _inputBlockerGO;
        
        [Header("Gift Animation")]
        [SerializeField] private DOTweenHelper _lineTweenHelper;
        /// <summary>
        /// End point of the gift flight; in the match-3 state it is shifted by the
        /// CompleteLevelDialog part position in SetupScreenCenterPosition.
        /// </summary>
        [SerializeField] private RectTransform _screenCenterRect;

        [Header("VFX")]
        [SerializeField] private GameObject _saluteParticles;
        [SerializeField] private GameObject _saluteParticlesCenter;
        [SerializeField] private GameObject _giftParticles;
        
        [Header("Position")]
        [SerializeField] private RectTransform _bgRect;
        /// <summary>
        /// Candidate background positions; UpdatePosition uses the entry of the highest priority
        /// whose event is available.
        /// </summary>
        [SerializeField] private List<PositionData> _positions;
        [SerializeField] private UIAspectRatioPlacer _placer;

        [Header("Reward Animation")]
        [SerializeField] private int _animationPriority;
        [SerializeField] private string _animationSource;
        [SerializeField] private bool _canCloseRewardAnimation;

        /// <summary>
        /// Cleared when a gift starts flying and set again when the reward dialog closes.
        /// </summary>
        private bool _canClose = true;
        private IInputBlocker _inputBlocker;
        private Tween _tweenGift;
        /// <summary>
        /// Set once the escape button has declined the pre-level dialog, so later escape presses do
        /// nothing.
        /// </summary>
        private bool _isClosed;
        /// <summary>
        /// Current reward and goal views; UpdateRewards replaces these references each time it
        /// runs.
        /// </summary>
        private UiReward _reward;
        private GameObject _goal;

        /// <summary>
        /// Indexes of rewards reachable at the current progress; TryPlayRewardAnimation always
        /// hands out the first one.
        /// </summary>
        public List<int> AvailableRewards => _specialEvent.RewardPart.GetAvailableRewardsIndexes(_specialEvent.EventPart.Progress);

        protected override void OnOpen(Object[] param)
        {
            base.OnOpen(param);
            if (!_specialEvent.IsStarted)
            {
                CloseImmideatly();
                return;
            }
            // In the match-3 state escape is blocked and the panel is hidden until the animation
            // queue shows it.
            _blockWindowEscape = GameController.Instance.IsMatch3State;
            if (!GameController.Instance.IsMatch3State)
            {
                PlayOpenAnimation();
            }
            else
            {
                GetComponent<CanvasGroup>().alpha = 0;
            }
            SetupPrelevelDialog();
            // A new blocker is made on each open and unlocked, so every open starts with input
            // enabled.
            _inputBlocker = new SimpleInputBlocker(_inputBlockerGO);
            _inputBlocker.UnlockInput();
            
            _saluteParticles.SetActive(false);
            _saluteParticlesCenter.SetActive(false);
            
            // The goal is refreshed before UpdateView reads progress from it.
            _specialEvent.EventPart.UpdateGoal();
            SetupScreenCenterPosition();
            UpdateView();
            UpdatePosition();
            CheckForReward();
        }

        private void UpdateView()
        {
            // With no claimable reward, shows "current/max" of the current goal and the reward at
            // the current index. With a claimable reward, takes the index from GetNextRewardIndex
            // and shows that goal as full, e.g. goal count 5 gives "5/5".
            var rewardIndex = _specialEvent.RewardPart.GetCurrentRewardIndex(_specialEvent.EventPart.Progress);
            if (!_specialEvent.RewardPart.HasAvailableReward(_specialEvent.EventPart.Progress))
            {
                var goalProgress = _specialEvent.EventPart.GetCurrentGoalProgress();
                _progressText.text = $"{goalProgress.currentValue}/{goalProgress.maxValue}";
                
                if (!(_reward == null && _goal == null))
                {
                    _goal.gameObject.SetActive(false);
                    _reward.gameObject.SetActive(false);
                }
                UpdateRewards(rewardIndex);
            }
            else
            {
                rewardIndex = _specialEvent.RewardPart.GetNextRewardIndex(_specialEvent.EventPart.Progress);
                if (_goal != null) _goal.gameObject.SetActive(false);
                if (_reward != null) _reward.gameObject.SetActive(false);
                var goalRewardData = _specialEvent.EventPart.GetGoalRewardData(rewardIndex);
                _progressText.text = $"{goalRewardData.goal.count}/{goalRewardData.goal.count}";
                UpdateRewards(rewardIndex);
            }
        }

        private void UpdatePosition()
        {
            // Only entries whose event exists and is available count. The priority must be above 0
            // and strictly above the best so far, so ties keep the earlier entry. E.g. available
            // priorities 2 and 5 pick the second. With no match the position is left as it is.
            if (_positions.Count > 0)
            {
                int maxPrior = 0;
                var posIndex = -1;
                for (int i = 0; i < _positions.Count; i++)
                {
                    SpecialEventItem prideEvent = GameController.Instance.SpecialEvents.GetSpecialItemById(_positions[i].eventId);
                    if (prideEvent != null && prideEvent.IsAvailable() && _positions[i].priority > maxPrior)
                    {
                        maxPrior = _positions[i].priority;
                        posIndex = i;
                    }
                }

                if (posIndex >= 0)
                {
                    _bgRect.anchoredPosition = _positions[posIndex].position;
                }
            }

            // The aspect-ratio placer is only applied in the match-3 state.
            if (GameController.Instance.IsMatch3State)
            {
                _placer.UpdatePosition();
            }
        }
        
        /// <summary>
        /// Instantiates the goal prefab under _goalRoot and the reward UI under _rewardRoot from
        /// the goal-reward data at rewardIndex, then sets the reward count on the UI.
        /// </summary>
        private void UpdateRewards(int rewardIndex)
        {
            var goalRewardData = _specialEvent.EventPart.GetGoalRewardData(rewardIndex);
            
            _goal = Instantiate(_specialEvent.GoalsPrefabs.GetPrefab(goalRewardData.goal.goal), _goalRoot);
            _reward = Instantiate(_specialEvent.RewardsPrefabs.GetUiPrefab(goalRewardData.reward), _rewardRoot);
            _reward.SetReward(goalRewardData.rewardCount);
        }

        private void SetupScreenCenterPosition()
        {
            if (GameController.Instance.IsMatch3State)
            {
                // Moves the flight target by the Position of the UI part aimed at
                // CompleteLevelDialog, so the gift lands where that dialog expects it.
                var destination = _specialEvent.GetParts<UIEventPart>().Find(x => x.destinationWindow.WindowId == "CompleteLevelDialog");
                if (destination != null)
                {
                    _screenCenterRect.anchoredPosition -= (Vector2) destination.Position;
                }
            }
        }
        
        /// <summary>
        /// Outside match-3 only: closes the pre-level task window, shows the event popup, and when
        /// the popup's callback runs opens the level start window again. In the match-3 state a
        /// click does nothing.
        /// </summary>
        public void OnClick()
        {
            if (!GameController.Instance.IsMatch3State)
            {
                var dialog = UIMainController.Instance.GetWindow<UIMatch3TaskAdvancedWindow>(PRE_LEVEL_WINDOW);
                dialog.CloseWindow();

                _specialEvent.ShowPopup(false, delegate
                {
                    GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow(true, null);
                }, false);
            }
        }

        /// <summary>
        /// In match-3 the reward flow waits for the CompleteLevelDialog queue; elsewhere only the
        /// show animation plays and no gift flies from here.
        /// </summary>
        private void CheckForReward()
        {
            if (GameController.Instance.IsMatch3State)
            {
                AddAnimationToQueue();
                return;
            }
            
            PlayShowAnimation();
        }

        private void OnGiftAnimationComplete(int rewardIndex, Action onClose)
        {
            ShowRewardDialog(_specialEvent.RewardPart.rewards[rewardIndex].pack, rewardIndex, onClose);
        }

        /// <summary>
        /// Opens ReceiveRewardAnimationDialog with the pack's reward list; onAnimComplete becomes
        /// the dialog's onReceiveReward and onClose its close callback.
        /// </summary>
        public void ShowRewardDialog(Products.ProductRewardPack pack, Action<PopupCallbackParameters> onClose = null, Action onAnimComplete = null)
        {
            var reward = new ReceiveRewardsDialogParams
            {
                rewardList = pack.GetRewardList(false), onReceiveReward = onAnimComplete
            };
            ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("ReceiveRewardAnimationDialog", onClose, reward);
        }
        
        private void ShowRewardDialog(Products.ProductRewardPack pack, int index, Action onClose)
        {
            // The reward is applied in onReceiveReward, before the dialog closes. So when the
            // close callback rebuilds the view and calls onClose (the next step of
            // TryPlayRewardAnimation), progress already includes it.
            ShowRewardDialog(pack, x =>
            {
                _inputBlocker.UnlockInput();
                _canClose = true;
                UpdateView();
                onClose?.Invoke();
            }, () => OnRewardAnimComplete(index));
        }

        private void OnRewardAnimComplete(int index)
        {
            // Analytics numbers are 1-based: index 0 reports prize 1, end of task 1 with its goal
            // count as both values, and start of task 2.
            _specialEvent.RewardPart.ApplyReward(index);

            var item = _specialEvent.EventPart.GetGoalRewardData(index);
            var amount = item.goal.count;

            EventManager.Instance.Call<IDailyTasksAnalytics>(x => x.OnDailyTasksPrize(_specialEvent, index + 1));
            EventManager.Instance.Call<IDailyTasksAnalytics>(x => x.OnDailyTasksEnd(_specialEvent, true, true, index + 1,
                amount, amount));
            EventManager.Instance.Call<IDailyTasksAnalytics>(x => x.OnDailyTasksStart(_specialEvent, true, index + 2));
            TrackProductMovement(index);
            // Only the last reward in the list marks the event as finished.
            if (_specialEvent.RewardPart.rewards.Count - 1 == index)
            {
                _specialEvent.EventPart.LastRewardReceived = true;
            }
            // The event state is written into the save data before SaveAll persists it.
            _specialEvent.UpdateData(StorageController.Instance.SavesData.SpecialEvents);
            StorageController.Instance.SaveAll();
        }

        private void PlayGiftFlyAnimation(int rewardIndex, Action onClose)
        {
            // Input stays blocked and closing is disabled until the reward dialog closes.
            _inputBlocker.BlockInput();
            _canClose = false;
            _saluteParticles.SetActive(true);
            _tweenGift = _lineTweenHelper.Play(_reward.transform, _reward.transform.position, _screenCenterRect.position, _flyGiftSetName);
            // On arrival the reward view is hidden, the center salute starts and the
            // receive-reward dialog opens.
            _tweenGift.OnComplete(() =>
            {
                _saluteParticlesCenter.SetActive(true);
                _giftParticles.SetActive(false);
                _reward.gameObject.SetActive(false);
                OnGiftAnimationComplete(rewardIndex, onClose);
            });
            _giftParticles.SetActive(true);
            // Parenting the gift particles to the reward with worldPositionStays false makes them
            // travel with the flying reward.
            _giftParticles.transform.SetParent(_reward.transform, false);
        }

        /// <summary>
        /// Reports the pack as received; e.g. SourceId "S", AnalyticsName "N" and index 0 give
        /// triggerId "S_N_1" and triggerSourceId "events_S".
        /// </summary>
        private void TrackProductMovement(int rewardIndex)
        {
            RewardProductEventData reward = _specialEvent.RewardPart.rewards[rewardIndex];
            if (reward != null)
            {
                var triggerSource = new ProductMovementSource()
                {
                    action = ProductAction.Received,
                    triggerId = ($"{_specialEvent.SourceId}_{_specialEvent.AnalyticsName}_{rewardIndex + 1}"),
                    triggerSourceId = ($"events_{_specialEvent.SourceId}")
                };
                reward.pack.GetRewardList(false).TrackProductMovement(triggerSource);
            }
        }
        
        public override void Close()
        {
            // Closing always skips the close animation here; the animated close runs through
            // SetupPrelevelDialog.
            CloseImmideatly();
        }

        private void SetupPrelevelDialog()
        {
            // Outside match-3 this dialog follows the pre-level window. When that window closes,
            // the handler removes itself so it runs only once. It then plays this dialog's close
            // clip and calls Close after the clip length, if the object still exists.
            if (!GameController.Instance.IsMatch3State)
            {
                var dialog = UIMainController.Instance.GetWindow<UIMatch3TaskAdvancedWindow>(PRE_LEVEL_WINDOW);
                float animationTime = GetAnimationLength(CloseAnimationName);
                if (dialog != null)
                {
                    Action onClosed = null;
                    onClosed = () =>
                    {
                        dialog.OnWindowClosed -= onClosed;
                        OnPrelevelClose();
                        InvokeHelper.Invoke(() =>
                        {
                            if (this != null && gameObject != null)
                            {
                                Close();
                            }
                        }, animationTime, false);
                    };
                    dialog.OnWindowClosed += onClosed;
                }
            }
        }
        
        public void AddAnimationToQueue()
        {
            // If CompleteLevelDialog is not open, nothing is queued and no gift flow runs.
            if (GameController.Instance.IsMatch3State)
            {
                var dialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<CompleteLevelDialog>("CompleteLevelDialog");
                if (dialog != null)
                {
                    dialog.AnimationQueue.AddAnimation(this);
                }
            }
        }

        private void OnPrelevelClose()
        {
            if (this != null && gameObject != null)
            {
                // Starts only the close animation; the actual Close comes from the delayed call in
                // SetupPrelevelDialog.
                dialogAnimation.Play(CloseAnimationName);
            }
        }
        
        public override void TryCloseWindowByEscapeButton()
        {
            if(_isClosed)
                return;
            
            // Only in the location state: escape declines the pre-level dialog and hides its field
            // instead of closing this one.
            if (GameController.Instance.IsLocationState)
            {
                var dialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<BaseDialog>("PreLevelDialog");
                if (dialog != null)
                {
                    dialog.OnDeclineButtonClick();
                    (dialog as IPrelLevelDialog).HideField();
                    _isClosed = true;
                }
            }
        }

        /// <summary>
        /// Inspector preview of the gift flight: puts the reward back at its start point and
        /// neither opens the reward dialog nor applies anything.
        /// </summary>
        [ContextMenu("Play Gift Animation")]
        public void PlayGiftAnimationContexMenu()
        { 
            var startPos = _reward.transform.position;
            _tweenGift = _lineTweenHelper.Play(_reward.transform, _reward.transform.position, _screenCenterRect.position, _flyGiftSetName);
            _tweenGift.OnComplete(() =>
            {
                _saluteParticlesCenter.SetActive(true);
                _giftParticles.SetActive(false);
                _reward.transform.position = startPos;
            });
            _giftParticles.SetActive(true);
        }

        public void PlayOpenAnimation()
        {
            if (gameObject != null)
            {
                // Restores the alpha that OnOpen set to 0 in the match-3 state.
                GetComponent<CanvasGroup>().alpha = 1;
                PlayShowAnimation();
            }
        }

        /// <summary>
        /// Entry point used by the animation queue: shows the panel, waits the open clip length,
        /// then hands out rewards and finally calls the completion action set by
        /// SetOnCompleteAction.
        /// </summary>
        public void PlayRewardAnimation()
        {
            PlayOpenAnimation();
            InvokeHelper.Invoke(
                () => { TryPlayRewardAnimation(_onAnimationComplete); },
                dialogAnimation.GetClip(OpenAnimationName).length, false);
        }

        private void TryPlayRewardAnimation(Action onComplete)
        {
            // Recursive chain: with two rewards available, the first flies and is claimed, closing
            // its dialog rechecks, the second follows, and then onComplete runs.
            if (IsRewardAvailable())
            {
                PlayGiftFlyAnimation(AvailableRewards[0], () => TryPlayRewardAnimation(onComplete));
            }
            else
            {
                onComplete?.Invoke();
            }
        }

        public bool IsRewardAvailable()
        {
            return AvailableRewards.Count > 0;
        }
        
        #region IDialogAnimation

        private Action _onAnimationComplete;

        public string GetKey() => _animationSource;
        public int GetPriority() => _animationPriority;

        public void SetOnCompleteAction(Action onComplete)
        {
            _onAnimationComplete = onComplete;
        }

        public string GetDialogId()
        {
            return nameId;
        }
        
        /// <summary>
        /// Returns the serialized setting, independent of the _canClose state used during a gift
        /// flight.
        /// </summary>
        public bool CanClose()
        {
            return _canCloseRewardAnimation;
        }
        #endregion

    }
}
