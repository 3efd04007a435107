/*
 * The board as the rest of the game sees it through the match-3 module's field manager: its
 * slots, its chips, a slot by position, and the special items cached on it.
 */
using System.Collections.Generic;

namespace Match3Engine
{
    public interface Match3Field
    {
        List<Slot> allSlots { get; }
        List<Chip> allChips { get; }

        Slot GetSlot(int x, int y);
        void CacheItem(object item);
        void RemoveCachedItem(object item);
    }
}
