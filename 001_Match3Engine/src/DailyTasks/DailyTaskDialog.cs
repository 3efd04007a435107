/*
 * Shows the current daily-task step in a dialog. UpdateView reads the step index, goal, reward and
 * progress from the event, fills the texts and slider, and spawns goal and reward icons under
 * their roots. Opening runs UpdateView, sets up the cheats and reports a show-up event. The accept
 * button opens either the journal or the match-3 start window, then closes the dialog.
 */
namespace DailyTasks
{
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;

	public class DailyTaskDialog : BaseDialogEventDialog<DailyTasksEventItem>
	{
		[Header("Progress")]
		[SerializeField] protected SliderWithStartValue _slider;
		[SerializeField] protected RectTransform _goalRoot;
		[SerializeField] protected RectTransform _rewardRoot;
		[SerializeField] protected TMP_Text _descriptionText;
		[SerializeField] protected TMP_Text _progressText;

		[Header("Grand Prize (Optional)")]
		[SerializeField] protected TMP_Text  _grandPrizeText;

		[Header("Cheats")]
		[SerializeField] protected Button _cheatsButton;
		[SerializeField] protected DailyTasksCheats _cheats;

		protected UiReward _reward;
		protected GameObject _goal;
		
		protected override void OnOpen(object[] param)
		{
			base.OnOpen(param);
			UpdateView();

			InitCheats();
			SendShowUpAnalytics();
		}

		protected void SendShowUpAnalytics()
		{
			if(_openParams != null)
			{
				// The analytics call takes the auto-open flag as 1 or 0; nothing is sent when the
				// dialog had no open parameters.
				var auto = _openParams.auto ? 1 : 0;
				EventManager.Instance.Call<SpecialEvents.Analytics.IDailyTasksAnalytics>(x => x.OnDailyTasksShowUp(_specialEvent, auto));
			}
		}

		protected void InitCheats()
		{
			_cheats.Init(_specialEvent, this, _cheatsButton.gameObject);
		}


		protected virtual void UpdateView()
		{
			int rewardIndex = _specialEvent.RewardPart.GetCurrentRewardIndex(_specialEvent.EventPart.Progress);
			var goalData = _specialEvent.EventPart.GetGoalRewardData(rewardIndex);
			var progressData = _specialEvent.EventPart.GetCurrentGoalProgress();

			_progressText.text = $"{progressData.currentValue}/{progressData.maxValue}";
			_descriptionText.text = _specialEvent.GoalsLocalization.GetText(goalData.goal.goal);
			_slider.SetValue(progressData.currentValue, progressData.maxValue);

			// Each call creates new icon instances, so a subclass that redraws must hide or
			// replace the ones from the previous call.
			_goal = Instantiate(_specialEvent.GoalsPrefabs.GetPrefab(goalData.goal.goal), _goalRoot);
			_reward = Instantiate(_specialEvent.RewardsPrefabs.GetUiPrefab(goalData.reward), _rewardRoot);
			_reward.SetReward(goalData.rewardCount);

			if(_grandPrizeText != null)
			{
				// Shows the count of the first entry in the last reward's pack, which is the final
				// step's prize.
				_grandPrizeText.text = _specialEvent.RewardPart.rewards[_specialEvent.RewardPart.rewards.Count - 1].pack.rewardsData[0].Count.ToString();
			}
		}

		public override void OnAcceptButtonClick()
		{
			// When the start window does not match this dialog's invoker key, the close callback
			// is dropped so Close does not run it.
			if(!_specialEvent.StartWindowPart.CompareInvokerKey(_openParams.invokerKey) && OnClose != null)
			{
				OnClose = null;
			}

			if(_specialEvent.EventPart.CurrentGoal == DailyTasksGoals.Keys)
			{
				UIMainController.Instance.MainUIDialog.OpenJournal();
				Close();
			}
			else
			{
				GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow();
				Close();
			}
		}
	}
}
