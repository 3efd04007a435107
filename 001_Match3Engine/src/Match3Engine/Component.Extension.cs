/*
 * Extension methods that fold chip and slot state flags into single checks of whether a swap or a
 * match may involve them.
 */
using UnityEngine;
using DG.Tweening;
using Match3Engine.Core;

namespace Match3Engine
{
	public static class ChipExtension
	{
		public static bool SwapUnlocked(this Chip chip)
		{
			return !chip.falling && !chip.LockSwap;
		}

		public static bool IsMatchable(this Chip chip)
		{
			if(chip.LockMatch) return false;
			if(chip.destroing || chip.falling || chip.collapseToPowerup) return false;
			return true;
		}
	}

	public static class SlotExtension
	{
		public static bool SwapUnlocked(this Slot slot)
		{
			// A slot that is waiting for a chip blocks swapping, but MatchUnlocked ignores that
			// flag, so the slot may still match.
			return !slot.LockSwap && !slot.locked && !slot.waitChip;
		}

		public static bool MatchUnlocked(this Slot slot)
		{
			return !slot.LockMatch && !slot.locked;
		}
	}
}
