/*
 * Passes while the value from GetAverageDepositValue lies strictly between m_Min and m_Max, read
 * fresh on each GetState call.
 */
using Assets.Scripts.Core;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
	[System.Serializable]
	[NodeGroup("PaySegments")]
	public class AverageDepositCondition : ConditionNode
	{
		[SerializeField]
		float m_Min;
		[SerializeField]
		float m_Max;

		public override bool GetState()
		{
			float value = StorageController.Instance.IAPHistory.GetAverageDepositValue();

			return (m_Min < value && value < m_Max);
		}
	}
}
