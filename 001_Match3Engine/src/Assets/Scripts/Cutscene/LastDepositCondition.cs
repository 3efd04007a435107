/*
 * Passes while the IAP history's LastDepositValue lies strictly between m_Min and m_Max, with both
 * bounds excluded.
 */
using Assets.Scripts.Core;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
	[NodeGroup("PaySegments")]
	public class LastDepositCondition : ConditionNode
	{
		[SerializeField]
		float m_Min;
		[SerializeField]
		float m_Max;

		public override bool GetState()
		{
			float value = StorageController.Instance.IAPHistory.LastDepositValue;

			return (m_Min < value && value < m_Max);
		}
	}
}
