/*
 * Serializable record pairing a booster type with its saved count.
 */
using System;

[Serializable]
public class BoostersSaveItem
{
	public BoosterType Type;

	public int Count;
}
