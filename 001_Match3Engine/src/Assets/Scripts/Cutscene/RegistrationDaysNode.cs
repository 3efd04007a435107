/*
 * On Update, compares the count from GetDaysFromRegistration with _days using _compareType and
 * keeps the result for GetState.
 */
using System;
using Assets.Scripts.Core;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
	[NodeGroup("Other")]
	public class RegistrationDaysNode : ConditionNode
	{
		[SerializeField]
		private CompareOperator _compareType;
		[SerializeField]
		private int _days;

		public override void Update()
		{
			var regDayCount = StorageController.Instance.IAPHistory.GetDaysFromRegistration();

			// With _days 7 and Greater, a count of 8 passes and 7 fails; an unlisted operator
			// throws ArgumentOutOfRangeException.
			switch (_compareType)
			{
				case CompareOperator.Equal:
					_state = regDayCount == _days;
					break;
				case CompareOperator.Greater:
					_state = regDayCount > _days;
					break;
				case CompareOperator.Less:
					_state = regDayCount < _days;
					break;
				case CompareOperator.GreaterOrEqual:
					_state = regDayCount >= _days;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
