/*
 * Tracks a daily-task event during match-3 levels as a sequence of steps, where step i pairs
 * _goals[i] with reward i. Reward levels are cumulative progress thresholds. Callbacks for
 * rainbows, color chips and bombs add to a per-level counter only when the item matches
 * CurrentGoal and the step that the pending total falls in has that same goal. Finishing a level
 * adds the counter to Progress and recomputes the goal, while failing discards it. Progress, the
 * last-reward flag and the end-report flag are loaded and stored through ApplyData and UpdateData.
 */
namespace DailyTasks
{
	using Assets.Scripts.Cutscene;
	using CustomTween;
	using DG.Tweening;
	using Match3Engine;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	[NodeGroup("DailyTasks")]
	public class DailyTasksPart : Match3TaskLogicEventPart, IMatch3BombHandler, IMatch3ColorChipHandler, IMatch3RainbowHandler, IEventHandler
	{
		[Header("Goals")]
		[SerializeField] protected DailyTaskGoalData[] _goals;

		[SerializeField] protected AssetBundleGameObject _flyPointsPrefab;
		[Header("Collect Points")]
		[SerializeField] protected Vector3 _startPointOffset = new Vector3(0.2f, 0, 0);
		[SerializeField] protected Vector3 _endPointOffset = new Vector3(0, 10, 0);
		[SerializeField] protected string _flySetName = "FlyingPoints";


		[SerializeField] protected string _textFormat;
		[SerializeField] protected CustomTween.DOTweenHelper _tweenHelper;
		/// <summary>
		/// Cached by SpecialEvent; it stays null when EventItem is not a DailyTasksEventItem.
		/// </summary>
		protected DailyTasksEventItem _eventItem;
		/// <summary>
		/// The step whose goal is live, set by UpdateGoal and left unchanged once every level is
		/// reached.
		/// </summary>
		protected int _currentGoalIndex;
		/// <summary>
		/// Progress earned in the current level, held back until ApplyProgress runs on finish and
		/// reset by StartLevel.
		/// </summary>
		protected int _progressCounter;
		/// <summary>
		/// The highest step reached during the level, counting pending progress; used only to
		/// report step starts when the level fails.
		/// </summary>
		protected int _tempGoalIndex;

		/// <summary>
		/// Keeps the unfinished-event report to a single send; it is stored in the ShowUp part
		/// flag.
		/// </summary>
		protected bool _endEventSend;

		public DailyTasksGoals CurrentGoal { get; set; }
		public RewardType CurrentReward { get; set; }
		public int Progress { get; set; }
		public bool LastRewardReceived { get; set; }


		public DailyTasksEventItem SpecialEvent
		{
			get
			{
				if(_eventItem == null)
				{
					_eventItem = EventItem as DailyTasksEventItem;
				}

				return _eventItem;
			}
		}

		public override void OnInit()
		{

		}

		protected void AddTempProgress(int value = 1, Action action = null)
		{
			// The check uses the total before value is added, so one add can cross a threshold:
			// with Progress 8, an empty counter and a step at level 10, an add of 3 is accepted
			// and reaches 11.
			if(CanAddProgress())
			{
				_progressCounter += value;
				action?.Invoke();
			}
		}

		protected void ApplyProgress()
		{
			Progress += _progressCounter;
		}

		public void UpdateGoal()
		{
			CurrentGoal = DailyTasksGoals.None;
			CurrentReward = RewardType.Undefined;

			// Picks the first step whose cumulative level is above Progress; with levels 10, 25,
			// 45 and Progress 30 this gives step 2, while Progress 45 or more leaves None and
			// Undefined.
			for(int i = 0; i < SpecialEvent.RewardPart.rewards.Count; i++)
			{
				if(Progress < SpecialEvent.RewardPart.rewards[i].level)
				{
					_currentGoalIndex = i;
					CurrentGoal = _goals[i].goal;
					// The reward type comes from the first entry of that step's reward pack.
					CurrentReward = SpecialEvent.RewardPart.rewards[i].pack.rewardsData[0].Source.GetRewardType();
					break;
				}
			}
		}

		protected bool CanAddProgress()
		{
			if(IsEnabled())
			{
				var tempProgress = Progress + _progressCounter;

				// Only the first unreached step is checked, and progress counts only when its goal
				// equals CurrentGoal; a level can therefore run across consecutive steps that
				// share a goal but stops at a step with a different goal.
				for(var i = 0; i < SpecialEvent.RewardPart.rewards.Count; i++)
				{
					if(tempProgress < SpecialEvent.RewardPart.rewards[i].level)
					{
						if(CurrentGoal == _goals[i].goal)
						{
							if(_tempGoalIndex < i)
							{
								_tempGoalIndex = i;
							}

							return true;
						}

						break;
					}
				}
			}

			return false;
		}

		public virtual void PlayPointsAnim(int addCount, Vector3 startPos, FlyingElementAnimType flyingElementAnimType)
		{
			if(LevelLoadController.Instance.HUDGetter != null)
			{
				// Builds the flying label from the prefab's UIDailyTaskFlyingGoal component under
				// the HUD's fly-rewards root; nothing is shown when there is no HUD.
				var flyGoal = _flyPointsPrefab.GetSource().GetComponent<UIDailyTaskFlyingGoal>();
				var spawnPrefab = UnityEngine.Object.Instantiate(flyGoal, LevelLoadController.Instance.HUDGetter.flyRewardsRoot);
				spawnPrefab.UpdateView(SpecialEvent, addCount, _textFormat);

				spawnPrefab.transform.position = startPos + _startPointOffset;
				// With the default offsets the label starts 0.2 units right of the collected item,
				// flies 10 units up from it, and is destroyed when the tween completes.
				var endPos = startPos + _endPointOffset;

				var tween = _tweenHelper.Play(spawnPrefab.transform, spawnPrefab.transform.position, endPos, _flySetName, null, null, null, -1f);
				tween.OnComplete(() => UnityEngine.Object.Destroy(spawnPrefab.gameObject));
			}
		}

		public DailyTaskGoalRewardData GetGoalRewardData(int index)
		{
			// Out-of-range indexes are clamped, so -1 gives step 0 and any index past the end
			// gives the last step.
			index = Mathf.Clamp(index, 0, _goals.Length - 1);
			var prod = SpecialEvent.RewardPart.rewards[index].pack.rewardsData[0];

			return new DailyTaskGoalRewardData()
			{
				goal = _goals[index],
				reward = prod.Source.GetRewardType(),
				rewardCount = prod.Count
			};
		}

		public ProgressBarData GetCurrentGoalProgress(bool temp = false)
		{
			var tempProgress = temp ? Progress + _progressCounter : Progress;
			// Reports progress inside the current step by subtracting the previous step's level;
			// with levels 10, 25, 45, Progress 30 and step 2 this gives 5 of 20, and temp adds the
			// pending counter.
			var progress = _currentGoalIndex <= 0 ? tempProgress : tempProgress - SpecialEvent.RewardPart.rewards[_currentGoalIndex - 1].level;
			var goalCount = _goals[_currentGoalIndex].count;

			return new ProgressBarData()
			{
				currentValue = progress,
				maxValue = goalCount
			};
		}

		public void OnRainbowCollect(Rainbow rainbow, bool isMix = false)
		{
			if(CurrentGoal == DailyTasksGoals.Rainbow)
			{
				// A mixed rainbow counts 2 and a single one counts 1.
				var addValue = isMix ? 2 : 1;
				AddTempProgress(addValue, () => PlayPointsAnim(addValue, rainbow.transform.position, FlyingElementAnimType.M3UpThenTarget));
			}
		}

		public virtual void OnColorChipCollect(Chip chip)
		{
			// Each tile goal counts one point per collected chip whose Id equals the value in its
			// case; other chips and goals add nothing.
			switch(CurrentGoal)
			{
				case DailyTasksGoals.PinkTile:
					if(chip.Id == 5)
					{
						AddTempProgress(1, () => PlayPointsAnim(1, chip.transform.position, FlyingElementAnimType.M3UpThenTarget));
					}

					break;
				case DailyTasksGoals.GreenTile:
					if(chip.Id == 1)
					{
						AddTempProgress(1, () => PlayPointsAnim(1, chip.transform.position, FlyingElementAnimType.M3UpThenTarget));
					}

					break;
				case DailyTasksGoals.RedTile:
					if(chip.Id == 0)
					{
						AddTempProgress(1, () => PlayPointsAnim(1, chip.transform.position, FlyingElementAnimType.M3UpThenTarget));
					}

					break;
				case DailyTasksGoals.BlueTile:
					if(chip.Id == 2)
					{
						AddTempProgress(1, () => PlayPointsAnim(1, chip.transform.position, FlyingElementAnimType.M3UpThenTarget));
					}

					break;
				case DailyTasksGoals.TurquoiseTile:
					if(chip.Id == 4)
					{
						AddTempProgress(1, () => PlayPointsAnim(1, chip.transform.position, FlyingElementAnimType.M3UpThenTarget));
					}

					break;
				case DailyTasksGoals.YellowTile:
					if(chip.Id == 3)
					{
						AddTempProgress(1, () => PlayPointsAnim(1, chip.transform.position, FlyingElementAnimType.M3UpThenTarget));
					}

					break;
			}
		}

		public void OnBombCollect(Bomb bomb, BoostManager.ExplosionMixType explosionMixType = BoostManager.ExplosionMixType.None)
		{
			int addValue = 0;

			switch(CurrentGoal)
			{
				case DailyTasksGoals.LineRocket:
					// Line rockets with this Id count 2 alone and 1 inside any mix.
					if(bomb.Id == 21)
					{
						addValue = explosionMixType == BoostManager.ExplosionMixType.None ? 2 : 1;
						AddTempProgress(addValue, () => PlayPointsAnim(addValue, bomb.transform.position, FlyingElementAnimType.M3UpThenTarget));
					}

					break;
				case DailyTasksGoals.LineRocketMix:
					// Any bomb that is part of a mix counts 1 here, with no Id check.
					if(explosionMixType != BoostManager.ExplosionMixType.None)
					{
						AddTempProgress(1, () => PlayPointsAnim(1, bomb.transform.position, FlyingElementAnimType.M3UpThenTarget));
					}

					break;
				case DailyTasksGoals.FlyingRocket:
					if(bomb.Id == 28)
					{
						var rocket = bomb as BombRocket;
						if(rocket != null)
						{
							addValue = rocket.rocketCount;
							AddTempProgress(addValue, () => PlayPointsAnim(addValue, bomb.transform.position, FlyingElementAnimType.M3UpThenTarget));
						}
					}

					break;
				case DailyTasksGoals.DoubleIceCream:
					if(bomb.Id == 22)
					{
						// Counts 2 when the mix type is R2x2 and 1 otherwise; the triple case
						// below does the same for R3x3.
						addValue = explosionMixType == BoostManager.ExplosionMixType.R2x2 ? 2 : 1;
						AddTempProgress(addValue, () => PlayPointsAnim(addValue, bomb.transform.position, FlyingElementAnimType.M3UpThenTarget));
					}

					break;
				case DailyTasksGoals.TrippleIceCream:
					if(bomb.Id == 23)
					{
						addValue = explosionMixType == BoostManager.ExplosionMixType.R3x3 ? 2 : 1;
						AddTempProgress(addValue, () => PlayPointsAnim(addValue, bomb.transform.position, FlyingElementAnimType.M3UpThenTarget));
					}

					break;
				case DailyTasksGoals.IceCreamBox:
					if(bomb.Id == 27)
					{
						var doubleBomb = bomb as DoubleBomb;
						if(doubleBomb.Charge == 1)
						{
							AddTempProgress(1, () => PlayPointsAnim(1, bomb.transform.position, FlyingElementAnimType.M3UpThenTarget));
						}
					}

					break;
			}
		}

		public override void StartLevel()
		{
			base.StartLevel();
			// Drops any counter left from an unfinished level and resets the reached step to the
			// live one.
			_progressCounter = 0;
			_tempGoalIndex = _currentGoalIndex;
		}

		public override void OnLevelWasFinished(LevelFinishData levelFinishData)
		{
			base.OnLevelWasFinished(levelFinishData);

			switch(CurrentGoal)
			{
				case DailyTasksGoals.Steps:
					// Moves left are added straight to Progress, without the CanAddProgress check
					// that collection goals go through.
					Progress += levelFinishData.MovesLeftCount;
					break;
			}

			// Pending progress is applied before UpdateGoal picks the next step, and the result is
			// then written into the save data.
			ApplyProgress();
			UpdateGoal();
			SpecialEvent.UpdateData(Assets.Scripts.Core.StorageController.Instance.SavesData.SpecialEvents);
		}

		public override void OnLevelWasFailed()
		{
			// Progress from a failed level is discarded, but the starts of steps reached during it
			// are still reported with 1-based numbers; current step 1 and reached step 3 report
			// starts 3 and 4.
			if(_tempGoalIndex > _currentGoalIndex)
			{
				for(int i = _currentGoalIndex + 1; i <= _tempGoalIndex; i++)
				{
					EventManager.Instance.Call<SpecialEvents.Analytics.IDailyTasksAnalytics>(x => x.OnDailyTasksStart(SpecialEvent, false, i + 1));
				}
			}

			UpdateGoal();
		}

		public void OnCollapseAllPowerups()
		{
		}

		public void OnCollapseChipsToBomb(int radius, int x, int y, List<Chip> allChips, bool isRocket = false)
		{
		}

		public override void StartEvent()
		{
			// A new event starts from zero and reports the start of step 1, while ContinueEvent
			// below keeps the loaded progress.
			Progress = 0;
			EventManager.Instance.AddHandler(this);
			UpdateGoal();
			EventManager.Instance.Call<SpecialEvents.Analytics.IDailyTasksAnalytics>(x => x.OnDailyTasksStart(SpecialEvent, true, 1));
		}

		public override void ContinueEvent()
		{
			EventManager.Instance.AddHandler(this);
			UpdateGoal();
		}

		public override void EndEvent()
		{
			base.EndEvent();
			if(!LastRewardReceived)
			{
				var progressData = GetCurrentGoalProgress();
				// The reported step is one more than the index GetLastRewardIndex returns.
				int rewardIndex = SpecialEvent.RewardPart.GetLastRewardIndex() + 1;

				// Sent only once, only after the FUE is completed, and only while the last reward
				// is untaken; UpdateData persists the flag.
				if(!_endEventSend && _eventItem.IsFueCompleted())
				{
					EventManager.Instance.Call<SpecialEvents.Analytics.IDailyTasksAnalytics>(x => x.OnDailyTasksEnd(SpecialEvent, false, false, rewardIndex, progressData.maxValue, progressData.currentValue));
					_endEventSend = true;
				}
			}
		}

		public override void ApplyData(SpecialEventSaveItem specialEventSaveItem)
		{
			base.ApplyData(specialEventSaveItem);

			_endEventSend = specialEventSaveItem.CheckPartFlags(PartsFlags.ShowUp);
			Progress = specialEventSaveItem.progress;
			LastRewardReceived = specialEventSaveItem.rewardReceived;
		}

		public override void UpdateData(SpecialEventSaveItem specialEventSaveItem)
		{
			base.UpdateData(specialEventSaveItem);

			specialEventSaveItem.SetPartFlags(PartsFlags.ShowUp, _endEventSend);
			specialEventSaveItem.progress = Progress;
			specialEventSaveItem.rewardReceived = LastRewardReceived;
		}

		public override bool IsEnabled()
		{
			// Progress is collected only in started, available events, and never in PVP or FUE
			// levels.
			return base.IsEnabled()
				&& SpecialEvent.IsAvailable()
				&& LevelLoadController.Match3Type != Match3Type.PVP
				&& LevelLoadController.Match3Type != Match3Type.FUE
				&& SpecialEvent.IsStarted;
		}

		/// <summary>
		/// An editor context-menu helper that sets each reward level to the running sum of goal
		/// counts, so counts 10, 15, 20 give levels 10, 25, 45; it only logs a warning when the two
		/// arrays differ in length.
		/// </summary>
		[ContextMenu("Calculate Reward Part")]
		protected void CalculateRewardPart()
		{
			if(_goals.Length == SpecialEvent.RewardPart.rewards.Count)
			{
				var allCounts = 0;

				for(int i = 0; i < _goals.Length; i++)
				{
					var goal = _goals[i];
					allCounts += goal.count;

					SpecialEvent.RewardPart.rewards[i].level = allCounts;
				}
			}
			else
			{
				Debug.LogWarning("The number of goals and rewards does not match");
			}
		}
	}
}
