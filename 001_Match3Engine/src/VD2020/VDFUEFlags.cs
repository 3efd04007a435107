/*
 * The steps of the Valentine's Day event's first-time tutorial that the player has seen, as bits of
 * VDSaveItem.FUE.
 */
using System;

namespace VD2020
{
	[Flags]
	public enum VDFUEFlags
	{
		None = 0,
		VD2020_FueLevel = 1 << 0
	}
}
