/*
 * Random picks: an index drawn by weight (each index as likely as its share of the weights' sum; an
 * empty or all-zero array gives a plain uniform index), and a uniform index below a count.
 */
using UnityEngine;

public static class RandFuncs
{
	public static int Sample(float[] weights)
	{
		float total = 0f;
		for (int i = 0; i < weights.Length; i++)
		{
			total += Mathf.Max(0f, weights[i]);
		}
		if (total <= 0f)
		{
			return RndRange(weights.Length);
		}

		float roll = Random.value * total;
		for (int i = 0; i < weights.Length; i++)
		{
			float weight = Mathf.Max(0f, weights[i]);
			if (roll < weight)
			{
				return i;
			}
			roll -= weight;
		}
		// Rounding can leave the roll at the sum: the last index with a weight takes it.
		for (int i = weights.Length - 1; i >= 0; i--)
		{
			if (weights[i] > 0f)
			{
				return i;
			}
		}
		return 0;
	}

	public static int RndRange(int count)
	{
		return Random.Range(0, count);
	}
}
