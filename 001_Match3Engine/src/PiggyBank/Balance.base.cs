using System;
using UnityEngine;

namespace PiggyBank
{
	[Serializable]
	public class Balance
	{
		[SerializeField] protected int m_Min;					// Минимальное значение number
		[SerializeField] protected int m_Max;					// Максимальное значение number
		[SerializeField] protected int m_StartValue;			// Начальное значение, с которым начинается игра
		[SerializeField] protected string m_IapProductKey;		// Покупка, дающая прибавление на это значение number

		public int MinValue { get { return m_Min; } }
		public int MaxValue { get { return m_Max; } }
		public int StartValue { get { return m_StartValue; } }
		public string IapProductKey { get { return m_IapProductKey; } }
	}
}
