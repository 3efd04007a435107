/*
 * Declares an event item type that adds nothing to its SpecialEventItem base.
 */
namespace CrossPromoRanchoSolitaire
{
    using SpecialEvents;

    using UnityEngine;

    public class CrossPromoRanchoSolitaireEventItem : SpecialEventItem
    {
    }
}
