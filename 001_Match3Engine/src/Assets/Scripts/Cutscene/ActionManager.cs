/*
 * Plays the cutscenes: the stages of a stage asset (StageNode, bundle "settings") named by a quest
 * or a challenge are read into a queue and run one after another, each frame; a stage whose
 * conditions do not hold is passed over. When the queue is empty, the final actions run (a quest's
 * own end once its finish cutscene has played, the callers' callbacks), after the character dialog
 * that the cutscene opened closes. A cutscene asked for while another one plays joins the queue. The skip button passes the current stage at once, and all the
 * stages can be passed at once. While the speed-up is on, the game runs faster until the queue
 * ends.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Quests;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
	public class ActionManager : MonoSingleton<ActionManager>
	{
		private const string STAGES_BUNDLE = "settings";

		private const float SPEEDUP_TIME_SCALE = 2f;

		private readonly Queue<ActionStage> _stages = new Queue<ActionStage>();

		private readonly List<Action> _finalActions = new List<Action>();

		private ActionStage _currentStage;

		private bool _isPlaying;

		private bool _speedupEnabled;

		/// <summary>
		/// True from the start of the cutscene until its queue and its final actions are done.
		/// </summary>
		public bool IsRunning
		{
			get { return _isPlaying || _currentStage != null || _stages.Count > 0; }
		}

		public bool IsCutSceneOpen
		{
			get { return IsRunning; }
		}

		/// <summary>
		/// Reads the named stage asset's stages into the queue, tied to the quest; false when there
		/// is no such asset or it gives no stage.
		/// </summary>
		public bool ReadXMLListSc(string name, Quest quest)
		{
			if (string.IsNullOrEmpty(name))
			{
				return false;
			}
			StageNode node = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<StageNode>(STAGES_BUNDLE, name, true);
			if (node == null)
			{
				Debug.LogWarningFormat("ActionManager: no stages named {0}", name);
				return false;
			}
			bool read = false;
			foreach (ActionNode actionNode in node.stages)
			{
				ActionStage stage = new ActionStage();
				stage.xmlName = actionNode.stageName;
				stage.BaseWeight = actionNode.weight;
				if (stage.ReadActions(actionNode, quest, stage.xmlName, ActionPriorityWeight.Quest))
				{
					stage.Reset();
					_stages.Enqueue(stage);
					read = true;
				}
			}
			return read;
		}

		/// <summary>
		/// The quest ends (its icons come back, its listeners hear of it) once the queue is done.
		/// </summary>
		public void AddQuestFinishFinalActions(Quest quest)
		{
			_finalActions.Add(quest.OnQuestCompleted);
		}

		/// <summary>
		/// Plays the quest's named cutscene, after the one that plays now if any; the callback hears
		/// when the queue is done. The quest's finish cutscene ends the quest.
		/// </summary>
		public bool TryPlayCutscene(string name, Quest quest, Action<Quest> onFinish = null)
		{
			if (!ReadXMLListSc(name, quest))
			{
				return false;
			}
			if (quest != null && name.Equals(quest.ActionsOnFinish))
			{
				AddQuestFinishFinalActions(quest);
			}
			if (onFinish != null)
			{
				_finalActions.Add(() => onFinish(quest));
			}
			Start();
			return true;
		}

		public void Start()
		{
			if (_isPlaying)
			{
				return;
			}
			_isPlaying = true;
			if (_speedupEnabled)
			{
				Time.timeScale = SPEEDUP_TIME_SCALE;
			}
			StartNextStage();
		}

		/// <summary>
		/// Passes the current stage at once and goes on with the next one.
		/// </summary>
		public void NextStage()
		{
			if (_currentStage == null)
			{
				return;
			}
			_currentStage.ForceFinish();
			StartNextStage();
		}

		/// <summary>
		/// Passes the current stage and every queued one at once.
		/// </summary>
		public void PassAllStagesImmediately()
		{
			if (_currentStage != null)
			{
				_currentStage.ForceFinish();
				_currentStage = null;
			}
			while (_stages.Count > 0)
			{
				ActionStage stage = _stages.Dequeue();
				stage.UpdateConditions();
				if (stage.AreConditionsMet())
				{
					stage.ForceFinish();
				}
			}
			if (_isPlaying)
			{
				EndQueue();
			}
		}

		public void SetSpeedupEnabled(bool enabled)
		{
			_speedupEnabled = enabled;
			Time.timeScale = enabled && IsRunning ? SPEEDUP_TIME_SCALE : 1f;
		}

		private void Update()
		{
			if (_currentStage == null)
			{
				return;
			}
			_currentStage.Update();
			if (_currentStage.IsFinished)
			{
				StartNextStage();
			}
		}

		private void StartNextStage()
		{
			_currentStage = null;
			while (_stages.Count > 0)
			{
				ActionStage stage = _stages.Dequeue();
				stage.UpdateConditions();
				if (!stage.AreConditionsMet())
				{
					continue;
				}
				stage.Start();
				if (!stage.IsFinished)
				{
					_currentStage = stage;
					return;
				}
			}
			EndQueue();
		}

		private void EndQueue()
		{
			_isPlaying = false;
			if (ManagerLocator.Get<IDialogManager>().IsDialogueOpened(UIConstants.DIALOG_CHARACTER_DIALOGUE))
			{
				ManagerLocator.Get<IDialogManager>().GetDialog<CharacterDialog>(UIConstants.DIALOG_CHARACTER_DIALOGUE).HideCutScene();
			}
			if (_speedupEnabled)
			{
				_speedupEnabled = false;
				Time.timeScale = 1f;
			}
			Action[] actions = _finalActions.ToArray();
			_finalActions.Clear();
			foreach (Action action in actions)
			{
				action();
			}
		}
	}
}
