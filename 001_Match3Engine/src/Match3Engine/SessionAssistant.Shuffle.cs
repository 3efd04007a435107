/*
 * The board at rest, once a move is over: the mosses that the move's matches missed grow back
 * (Moss.DoInteraction), and when no swap can make a match and no bomb waits for a tap, the board
 * reshuffles (the Shuffle sound): its free fruits trade places at random until a swap can make a
 * match and none stands matched.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine
{
    public partial class SessionAssistant
    {
        private const int SHUFFLE_TRIES = 100;

        private CollectLevelLogic _stillLogic;
        private int _stillEventCount;
        private int _shuffledEventCount;

        private void OnBoardStill()
        {
            if (!CanIWait())
            {
                return;
            }
            if (logic != _stillLogic)
            {
                _stillLogic = logic;
                _stillEventCount = EventCount;
                _shuffledEventCount = -1;
            }
            else if (_stillEventCount != EventCount)
            {
                _stillEventCount = EventCount;
                foreach (Moss moss in FieldAssistant.Instance.GetChips<Moss>())
                {
                    moss.DoInteraction(true);
                }
            }
            // One reshuffle a move: a board that none can mend waits as it is.
            if (_shuffledEventCount != EventCount && !HasPossibleMove())
            {
                _shuffledEventCount = EventCount;
                Shuffle();
            }
        }

        /// <summary>
        /// Whether a swap of two chips side by side makes a match, or a bomb can be set off.
        /// </summary>
        public bool HasPossibleMove()
        {
            foreach (Slot slot in FieldAssistant.Instance.allSlots)
            {
                if (slot.GetChip() is Bomb)
                {
                    return true;
                }
                foreach (Side side in new[] { Side.Right, Side.Top })
                {
                    Slot other = slot[side];
                    if (CanSwap(slot, other) && (LineAfterSwap(slot, other, slot) || LineAfterSwap(slot, other, other)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The free fruits trade places at random until the board has a move and no match.
        /// </summary>
        public void Shuffle()
        {
            List<Slot> slots = FieldAssistant.Instance.allSlots.FindAll(s => s.SwapUnlocked() && s.GetChip() is Berry
                && s.GetChip().SwapUnlocked() && s.GetChip().GetFirstAbility() == null);
            List<Chip> chips = slots.ConvertAll(s => s.GetChip());
            for (int i = 0; i < SHUFFLE_TRIES && (i == 0 || FindMatches().Count > 0 || !HasPossibleMove()); i++)
            {
                for (int j = chips.Count - 1; j > 0; j--)
                {
                    int k = Random.Range(0, j + 1);
                    Chip chip = chips[j];
                    chips[j] = chips[k];
                    chips[k] = chip;
                }
                for (int j = 0; j < slots.Count; j++)
                {
                    slots[j].Insert(chips[j], slots[j].GetChilds().Count);
                }
            }
            AudioAssistant.Instance.Shot(Constants.SHUFFLE_SOUND);
        }

        private static bool CanSwap(Slot from, Slot to)
        {
            Chip chip = from.GetChip();
            Chip other = to != null ? to.GetChip() : null;
            return chip != null && other != null && from.SwapUnlocked() && to.SwapUnlocked() && chip.SwapUnlocked() && other.SwapUnlocked();
        }

        /// <summary>
        /// Whether the chip that comes into slot at when a and b trade chips stands in a line of three.
        /// </summary>
        private static bool LineAfterSwap(Slot a, Slot b, Slot at)
        {
            int id = IdAfterSwap(a, b, at);
            if (id == int.MinValue)
            {
                return false;
            }
            foreach (Side[] axis in new[] { new[] { Side.Left, Side.Right }, new[] { Side.Bottom, Side.Top } })
            {
                int count = 1;
                foreach (Side side in axis)
                {
                    for (Slot s = at[side]; s != null && IdAfterSwap(a, b, s) == id; s = s[side])
                    {
                        count++;
                    }
                }
                if (count >= 3)
                {
                    return true;
                }
            }
            return false;
        }

        private static int IdAfterSwap(Slot a, Slot b, Slot slot)
        {
            Chip chip = (slot == a ? b : slot == b ? a : slot).GetChip();
            return slot.MatchUnlocked() && chip != null && chip.IsMatchable() ? chip.id : int.MinValue;
        }
    }
}
