/*
 * Scene asset that lists weighted passers together with one shared delay range.
 */
using System;
using Match3Engine;
using UnityEngine;

namespace Passers
{
	[CreateAssetMenu(fileName = "PasserDataBase", menuName = "Scriptable Objects/Passers/PasserDataBase")]
	public class PassersDataBase : ScriptableObject
	{
		public PassersData GetRandomPasserData(out int randIndex)
		{
			return this.data.GetRandomWeightedItem(out randIndex);
		}

		/// <summary>
		/// The initial wait before each passer's own delay starts, drawn separately for every
		/// passer.
		/// </summary>
		public MinMaxValue delay;

		public PassersDataBase.PassersDataWeightedCollection data = new PassersDataBase.PassersDataWeightedCollection();

		[Serializable]
		public class PassersDataWeightedCollection : WeightedCollection<PassersData>
		{
		}
	}
}
