/*
 * A segment of players for the piggy bank: its id (kept in the event's save, PiggyBankSegment) and
 * the conditions a player passes to be in it. The piggy bank takes the first active segment of its
 * list, and its buy parts that name that segment are the active ones.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Cutscene;
using UnityEngine;

namespace PiggyBank
{
	[Serializable]
	public class Segment
	{
		[SerializeField] protected int m_Id;
		[SerializeField] protected List<ConditionNode> m_Conditions = new List<ConditionNode>();

		public int Id { get { return m_Id; } }

		public bool IsActive()
		{
			foreach (ConditionNode condition in m_Conditions)
			{
				condition.Update();
				if (!condition.GetState())
				{
					return false;
				}
			}
			return true;
		}
	}
}
