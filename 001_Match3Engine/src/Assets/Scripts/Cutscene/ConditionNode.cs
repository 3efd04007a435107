/*
 * Subclasses either set _state in Update, which GetState then reads back, or override GetState to
 * compute the result on each call.
 */
using System;

namespace Assets.Scripts.Cutscene
{
	[Serializable]
	public class ConditionNode : Node
	{
		public enum CompareOperator
		{
			GreaterOrEqual,
			Equal,
			Less,
			Greater
		}

		public enum ConditionType
		{
			None,
			TimeOfDay,
			AbsenceTime,
			WinningStreak,
			LosingStreak,
		}
		
		protected ConditionType Type;
		protected bool _state;

		[NonSerialized]
		public ActionStage ParentStage;

		public virtual void Update()
		{

		}

		/// <summary>
		/// Returns false until an overridden Update first sets _state.
		/// </summary>
		public virtual bool GetState()
		{
			return _state;
		}
	}
}
