/*
 * A range of whole numbers that gives a random value within it.
 */
using UnityEngine;

public struct MinMaxValueInt
{
	public int min;
	public int max;

	public MinMaxValueInt(int minValue, int maxValue)
	{
		min = minValue;
		max = maxValue;
	}

	public int GetRandom()
	{
		return Random.Range(min, max);
	}
}
