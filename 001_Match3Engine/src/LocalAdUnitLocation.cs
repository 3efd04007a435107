/*
 * Placement settings for a local ad unit: a reward, a cap and a time value.
 */
using System;

[Serializable]
public class LocalAdUnitLocation
{
	public RewardData reward;

	public int cap;

	public int time;
}
