/*
 * One stage of scripted actions read from an ActionNode: its conditions, its actions in order, its
 * weight (the node's weight while every condition holds, else 0) and its priority. Run, it starts
 * its actions one after another: the next one starts when the one before has finished, or at once
 * when that one does not wait for its finish; the stage is over when every action has finished.
 * It can be passed at once (ForceFinish) or stopped (Interrupt).
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Quests;

namespace Assets.Scripts.Cutscene
{
	public class ActionStage
	{
		public string xmlName;

		public int BaseWeight = 1;

		public List<ScConditionBase> Conditions = new List<ScConditionBase>();

		public List<ScActionBase> ActionQueue = new List<ScActionBase>();

		public ActionPriorityWeight Priority;

		public Quest ParentQuest;

		private readonly List<ScActionBase> _running = new List<ScActionBase>();

		private ScActionBase _waitedAction;

		private int _nextAction;

		public string Name
		{
			get { return xmlName; }
		}

		public int Weight { get; private set; }

		public bool IsStarted { get; private set; }

		public bool IsFinished
		{
			get { return IsStarted && _nextAction >= ActionQueue.Count && _running.Count == 0; }
		}

		/// <summary>
		/// Takes the node's conditions and the actions that its action assets give for the quest;
		/// false when the node is off or gives no action.
		/// </summary>
		public bool ReadActions(ActionNode node, Quest quest, string name, ActionPriorityWeight priority)
		{
			if (node == null || !node.isActive)
			{
				return false;
			}
			xmlName = name;
			ParentQuest = quest;
			Priority = (ActionPriorityWeight)Math.Max((int)priority, (int)node.priority);
			Conditions.Clear();
			ActionQueue.Clear();
			foreach (ScBase item in node.actions)
			{
				ScConditionBase condition = item as ScConditionBase;
				if (condition != null)
				{
					Conditions.Add(condition.GetActionCondition());
					continue;
				}
				ScActionBase action = item as ScActionBase;
				if (action != null)
				{
					ScActionBase actionToRun = action.GetAction(quest);
					if (actionToRun != null)
					{
						ActionQueue.Add(actionToRun);
					}
				}
			}
			return ActionQueue.Count > 0;
		}

		public void UpdateConditions()
		{
			foreach (ScConditionBase condition in Conditions)
			{
				condition.Update();
			}
			Weight = AreConditionsMet() ? BaseWeight : 0;
		}

		public bool AreConditionsMet()
		{
			return Conditions.TrueForAll(x => x.GetState());
		}

		public void Reset()
		{
			IsStarted = false;
			_nextAction = 0;
			_waitedAction = null;
			_running.Clear();
			foreach (ScActionBase action in ActionQueue)
			{
				action.ResetState();
			}
		}

		public ActionStage Duplicate()
		{
			ActionStage copy = new ActionStage();
			copy.xmlName = xmlName;
			copy.BaseWeight = BaseWeight;
			copy.Weight = Weight;
			copy.Priority = Priority;
			copy.ParentQuest = ParentQuest;
			copy.Conditions.AddRange(Conditions);
			copy.ActionQueue.AddRange(ActionQueue);
			copy.Reset();
			return copy;
		}

		public void Start()
		{
			Reset();
			IsStarted = true;
			StartNextActions();
		}

		public void Update()
		{
			if (!IsStarted)
			{
				return;
			}
			foreach (ScActionBase action in _running.ToArray())
			{
				if (action.CurrentState == ScActionBase.State.Running)
				{
					action.Update();
				}
			}
			_running.RemoveAll(x => x.CurrentState == ScActionBase.State.Completed);
			StartNextActions();
		}

		/// <summary>
		/// Passes every action that has not finished yet at once.
		/// </summary>
		public void ForceFinish()
		{
			IsStarted = true;
			for (int i = 0; i < ActionQueue.Count; i++)
			{
				ScActionBase action = ActionQueue[i];
				if (i >= _nextAction || action.CurrentState != ScActionBase.State.Completed)
				{
					action.ForceFinish();
				}
			}
			_nextAction = ActionQueue.Count;
			_waitedAction = null;
			_running.Clear();
		}

		/// <summary>
		/// Stops the stage: the running actions hear of it and the rest do not start.
		/// </summary>
		public void Interrupt()
		{
			foreach (ScActionBase action in _running.ToArray())
			{
				action.OnInterruptQueue();
			}
			IsStarted = true;
			_nextAction = ActionQueue.Count;
			_waitedAction = null;
			_running.Clear();
		}

		private void StartNextActions()
		{
			while (_nextAction < ActionQueue.Count)
			{
				if (_waitedAction != null && _waitedAction.CurrentState != ScActionBase.State.Completed)
				{
					return;
				}
				_waitedAction = null;
				ScActionBase action = ActionQueue[_nextAction];
				_nextAction++;
				action.Start();
				if (action.CurrentState == ScActionBase.State.Completed)
				{
					continue;
				}
				_running.Add(action);
				if (!action.DoNotWaitForFinish)
				{
					_waitedAction = action;
				}
			}
		}
	}
}
