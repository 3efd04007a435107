/*
 * A float range whose GetRandom uses Unity's Random.Range, so both bounds are inclusive.
 */
using System;
using UnityEngine;

namespace Passers
{
	[Serializable]
	public struct MinMaxValue
	{
		public MinMaxValue(float minValue, float maxValue)
		{
			this.min = minValue;
			this.max = maxValue;
		}

		public float GetRandom()
		{
			return UnityEngine.Random.Range(this.min, this.max);
		}

		public float min;

		public float max;
	}
}
