/*
 * A condition that holds once the named quests are complete (the Valentine's Day event's start: its
 * icon and its start dialog); LeftToPassCondition is the number of them not complete yet.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Quests;

namespace Assets.Scripts.Cutscene
{
	[Serializable]
	[NodeGroup("Quest")]
	public class CompleteQuestConditionNode : ConditionNode
	{
		public List<string> quests = new List<string>();

		public override void Update()
		{
			_state = LeftToPassCondition() == 0;
		}

		public int LeftToPassCondition()
		{
			int left = 0;
			foreach (string name in quests)
			{
				Quest quest = MonoSingleton<QuestSystem>.Instance.GetQuestByName(name);
				if (quest == null || quest.Status != Quest.State.Complete)
				{
					left++;
				}
			}
			return left;
		}
	}
}
