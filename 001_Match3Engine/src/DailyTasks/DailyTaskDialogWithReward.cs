/*
 * Plays the claim sequence for a finished daily-task step and then shows the next step. On open,
 * CheckForReward asks for a claimable step. If there is one, input is blocked, and after
 * _giftAnimDelay seconds the reward icon flies to the screen centre and
 * ReceiveRewardAnimationDialog opens. When that dialog reports its animation done, the reward is
 * applied, analytics are sent and the event is saved. When it closes, input is unlocked and
 * UpdateView redraws for the next step.
 */
namespace DailyTasks
{
	using CustomTween;
	using DG.Tweening;
	using SpecialEvents.Analytics;
	using UnityEngine;
	using UnityEngine.UI;

	public class DailyTaskDialogWithReward : DailyTaskDialog
	{
		[Header("Input Blocker")]
		[SerializeField] private GameObject _inputBlockerGO;

		[Header("Reward Animation")]
		[SerializeField] protected DOTweenHelper _lineTweenHelper;
		[SerializeField] protected string _flyGiftSetName = "FlyGift";
		[SerializeField] protected RectTransform _screenCenterRect;
		[SerializeField] protected float _giftAnimDelay = 3f;

		[Header("VFX")]
		[SerializeField] protected GameObject _saluteParticles;
		[SerializeField] protected GameObject _saluteParticlesCenter;
		[SerializeField] protected GameObject _giftParticles;
		[SerializeField] protected GameObject _rewardParticles;

		protected IInputBlocker _inputBlocker;
		private bool _canClose = true;
		protected Tween _tweenGift;
		private bool _isClosed;

		protected override void OnOpen(object[] param)
		{
			// base.OnOpen already runs the overriding UpdateView, so the icons the gift animation
			// moves exist before CheckForReward; UpdateGoal here refreshes CurrentGoal only after
			// that first draw.
			base.OnOpen(param);

			_inputBlocker = new SimpleInputBlocker(_inputBlockerGO);
			_inputBlocker.UnlockInput();
			_specialEvent.EventPart.UpdateGoal();
			_saluteParticles.SetActive(false);
			_saluteParticlesCenter.SetActive(false);

			CheckForReward();
		}

		protected override void UpdateView()
		{
			if(_specialEvent.RewardPart.IsLastRewardReceived())
			{
				// Once the last reward is claimed there is no next step to show, so the dialog
				// closes itself.
				Close();
			}
			else
			{
				int nextReceiveIndex = _specialEvent.RewardPart.GetCurrentRewardIndex(_specialEvent.EventPart.Progress);

				if(_grandPrizeText != null)
				{
					_grandPrizeText.text = _specialEvent.RewardPart.rewards[_specialEvent.RewardPart.rewards.Count - 1].pack.rewardsData[0].Count.ToString();
				}
					
				// With no pending claim, the dialog shows the live goal at the index for the
				// current progress.
				if(!_specialEvent.RewardPart.HasAvailableReward(_specialEvent.EventPart.Progress))
				{
					var goalData = _specialEvent.EventPart.GetGoalRewardData(nextReceiveIndex);
					var progressData = _specialEvent.EventPart.GetCurrentGoalProgress();

					_progressText.text = $"{progressData.currentValue}/{progressData.maxValue}";
					_descriptionText.text = _specialEvent.GoalsLocalization.GetText(goalData.goal.goal);
					_slider.SetValue(progressData.currentValue, progressData.maxValue);

					if(_reward != null || _goal != null)
					{
						_goal.gameObject.SetActive(false);
						_reward.gameObject.SetActive(false);
					}

					UpdateRewards(nextReceiveIndex);
				}
				else
				{
					// A claim is pending, so the step before the current index is shown as
					// complete and its reward icon is the one that flies; a goal count of 20 shows
					// 20/20 with a full slider, whatever the actual progress.
					var goalData = _specialEvent.EventPart.GetGoalRewardData(nextReceiveIndex - 1);

					_slider.Slider.value = _slider.Slider.maxValue;
					_progressText.text = $"{goalData.goal.count}/{goalData.goal.count}";
					_descriptionText.text = _specialEvent.GoalsLocalization.GetText(goalData.goal.goal);

					if(_goal != null)
					{
						_goal.gameObject.SetActive(false);
					}

					if(_reward != null)
					{
						_reward.gameObject.SetActive(false);
					}

					UpdateRewards(nextReceiveIndex - 1);
				}
			}
		}

		protected void UpdateRewards(int rewardIndex)
		{
			var goalData = _specialEvent.EventPart.GetGoalRewardData(rewardIndex);
			// Replaces _goal and _reward with fresh instances for the given step; callers hide the
			// previous ones first.
			_goal = Instantiate(_specialEvent.GoalsPrefabs.GetPrefab(goalData.goal.goal), _goalRoot);
			_reward = Instantiate(_specialEvent.RewardsPrefabs.GetUiPrefab(goalData.reward), _rewardRoot);
			_reward.SetReward(goalData.rewardCount);
		}

		private void CheckForReward()
		{
			int nextRewardIndex = _specialEvent.RewardPart.GetNextRewardIndex(_specialEvent.EventPart.Progress);
			// A negative index means there is nothing to claim, so the dialog stays interactive
			// with the input that OnOpen unlocked.
			if(nextRewardIndex >= 0)
			{
				PlayReceiveRewardAnimation(nextRewardIndex);
				// Product movement is tracked as soon as the sequence starts, before ApplyReward
				// runs at the end of the reward animation.
				TrackProductMovement(nextRewardIndex);
			}
		}

		private void PlayReceiveRewardAnimation(int rewardIndex)
		{
			_inputBlocker.BlockInput();
			_canClose = false;
			_saluteParticles.SetActive(true);

			// The fly animation starts _giftAnimDelay seconds (3 by default) after the salute
			// particles appear.
			InvokeHelper.Invoke(() =>
			{
				PlayGiftFlyAnimation(() =>
				{
					OnGiftAnimationComplete(rewardIndex);
				});
			}, _giftAnimDelay, false);
		}

		private void OnGiftAnimationComplete(int rewardIndex)
		{
			ShowRewardDialog(_specialEvent.RewardPart.rewards[rewardIndex].pack, rewardIndex);
		}

		public void ShowRewardDialog(Products.ProductRewardPack pack, System.Action<PopupCallbackParameters> onClose = null, System.Action onAnimComplete = null)
		{
			var parameters = new ReceiveRewardsDialogParams
			{
				rewardList = pack.GetRewardList(),
				onReceiveReward = onAnimComplete
			};

			// onClose runs when the reward dialog closes, and onAnimComplete is handed over as its
			// onReceiveReward callback.
			ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("ReceiveRewardAnimationDialog", onClose, parameters);
		}

		private void ShowRewardDialog(Products.ProductRewardPack pack, int index)
		{
			// Closing the reward dialog unlocks input and redraws the view, which then shows the
			// next step or closes if the last reward was taken.
			ShowRewardDialog(pack, _ =>
			 {
				 _inputBlocker.UnlockInput();
				 _canClose = true;

				 UpdateView();
			 }, () =>
				OnRewardAnimComplete(index)
			);
		}

		private void OnRewardAnimComplete(int index)
		{
			_specialEvent.RewardPart.ApplyReward(index);
			
			var goalData = _specialEvent.EventPart.GetGoalRewardData(index);
			int amount = goalData.goal.count;

			// Analytics use 1-based step numbers: claiming index 0 reports prize 1, the end of
			// step 1 with target and reached both equal to the goal count, and the start of step
			// 2.
			EventManager.Instance.Call<IDailyTasksAnalytics>(x => x.OnDailyTasksPrize(_specialEvent, index + 1));
			EventManager.Instance.Call<IDailyTasksAnalytics>(x => x.OnDailyTasksEnd(_specialEvent, true, true, index + 1, amount, amount));
			EventManager.Instance.Call<IDailyTasksAnalytics>(x => x.OnDailyTasksStart(_specialEvent, true, index + 2));

			// Claiming the final index marks the last reward as received, which stops EndEvent
			// from sending its unfinished-event report.
			if(_specialEvent.RewardPart.rewards.Count - 1 == index)
			{
				_specialEvent.EventPart.LastRewardReceived = true;
			}

			// Writes this event's state into the save data, then persists all saves.
			_specialEvent.UpdateData(Assets.Scripts.Core.StorageController.Instance.SavesData.SpecialEvents);
			Assets.Scripts.Core.StorageController.Instance.SaveAll();
		}

		private void PlayGiftFlyAnimation(System.Action onComplete)
		{
			// Moves the current reward icon from its place to the screen-centre rect, using the
			// tween set named by _flyGiftSetName.
			_tweenGift = _lineTweenHelper.Play(
				_reward.transform, _reward.transform.position, _screenCenterRect.position, _flyGiftSetName);

			_tweenGift.OnComplete(() =>
			{
				_saluteParticlesCenter.SetActive(true);
				_giftParticles.SetActive(false);
				_reward.gameObject.SetActive(false);
				onComplete?.Invoke();
			});

			_rewardParticles.SetActive(false);
			_giftParticles.SetActive(true);
			// Parenting with worldPositionStays false keeps the gift particles' local offset, so
			// they travel with the flying icon.
			_giftParticles.transform.SetParent(_reward.transform, false);
		}

		private void TrackProductMovement(int rewardIndex)
		{
			RewardProductEventData rewardData = _specialEvent.RewardPart.rewards[rewardIndex];
			if(rewardData != null)
			{
				var sourceData = new ProductMovementSource
				{
					action = ProductAction.Received,
					triggerId = $"{_specialEvent.SourceId}_{_specialEvent.AnalyticsName}_{rewardIndex + 1}",
					triggerSourceId = $"{"events"}_{_specialEvent.SourceId}"
				};

				rewardData.pack.GetRewardList().TrackProductMovement(sourceData);
			}
		}
	}
}
