/*
 * Moves chips for the player: a swap trades a chip with its neighbour on that side. The swap stays
 * when it makes a match (or when forced, by the swap booster); it then takes a move and the board
 * resolves. Otherwise the chips go back. SwapChecker, when set (a tutorial step), lets only the
 * swaps it accepts through.
 */
using System;

namespace Match3Engine
{
    public class AnimationAssistant : MonoSingleton<AnimationAssistant>
    {
        public bool forceSwap;

        public Func<Chip, Chip, bool> SwapChecker;

        /// <summary>
        /// Swaps the chip with the one on swapSide; onComplete when the swap stays, onFail when
        /// it is refused or goes back.
        /// </summary>
        public void SwapChipTo(Chip chip, Side swapSide, Action onComplete, Action onFail)
        {
            Slot from = chip != null ? chip.parentSlot : null;
            Slot to = from != null ? from[swapSide] : null;
            Chip other = to != null ? to.GetChip() : null;
            SessionAssistant session = SessionAssistant.Instance;
            if (to == null || !from.SwapUnlocked() || !to.SwapUnlocked() || !chip.SwapUnlocked()
                || (other != null && !other.SwapUnlocked()) || !session.CanIWait()
                || (SwapChecker != null && !SwapChecker(chip, other)))
            {
                if (onFail != null) onFail();
                return;
            }

            Exchange(chip, from, other, to);
            if (!forceSwap && session.FindMatches().Count == 0)
            {
                Exchange(chip, to, other, from);
                if (onFail != null) onFail();
                return;
            }

            session.MovesCount--;
            session.EventCount++;
            if (SessionAssistant.logic != null && !SessionAssistant.logic.IsFirstMoveMaked)
            {
                SessionAssistant.logic.ProcessFirstMove();
            }
            session.Resolve();
            if (onComplete != null) onComplete();
        }

        private static void Exchange(Chip chip, Slot from, Chip other, Slot to)
        {
            if (other != null)
            {
                from.Insert(other, from.GetChilds().Count);
            }
            to.Insert(chip, to.GetChilds().Count);
        }
    }
}
