/*
 * On Update, compares the GetTotalMoneySpentCeil total from the IAP history with _money using
 * _compareType and keeps the result for GetState.
 */
using System;
using Assets.Scripts.Core;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
	[NodeGroup("Other")]
	public class WastedMoneyNode : ConditionNode
	{
		[SerializeField]
		private CompareOperator _compareType;
		[SerializeField]
		private int _money;

		public override void Update()
		{
			var wastedMoneyValue = StorageController.Instance.IAPHistory.GetTotalMoneySpentCeil();

			// With _money 100 and GreaterOrEqual, a total of 100 passes and 99 fails; any other
			// operator value throws ArgumentOutOfRangeException.
			switch (_compareType)
			{
				case CompareOperator.Equal:
					_state = wastedMoneyValue == _money;
					break;
				case CompareOperator.Greater:
					_state = wastedMoneyValue > _money;
					break;
				case CompareOperator.Less:
					_state = wastedMoneyValue < _money;
					break;
				case CompareOperator.GreaterOrEqual:
					_state = wastedMoneyValue >= _money;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
