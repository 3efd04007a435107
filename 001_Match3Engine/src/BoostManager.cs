/*
 * The board's blasts: the explosion map of a piece (the slots that its blast reaches, each with its
 * distance from the piece, in steps), and the hit of a blast on one slot (its grass, then the element
 * on top of it: an ability over the chip, else the chip, which counts towards the goals when it
 * takes the hit). ExplosionMixType names the blasts of two pieces set off together.
 */
using System.Collections.Generic;
using Match3Engine;
using Match3Engine.Core;

public class BoostManager : MonoSingleton<BoostManager>
{
    public enum ExplosionMixType
    {
        None,
        R2x2,
        R3x3
    }

    public class SlotDistance
    {
        public Slot slot;
        public int distance;

        public SlotDistance(Slot slot, int distance)
        {
            this.slot = slot;
            this.distance = distance;
        }
    }

    /// <summary>
    /// The slots that a rocket bomb at (x, y) blows up: its own and the four beside it, their
    /// distances counted from startDistance.
    /// </summary>
    public void GetExplosionMapForBombRocket(int x, int y, int startDistance, List<SlotDistance> result)
    {
        FieldAssistant field = FieldAssistant.Instance;
        Slot center = field.GetSlot(x, y);
        if (center != null)
        {
            result.Add(new SlotDistance(center, startDistance));
        }
        foreach (Side side in Utils.straightSides)
        {
            Slot slot = field.GetSlot(x + Utils.SideOffsetX(side), y + Utils.SideOffsetY(side));
            if (slot != null)
            {
                result.Add(new SlotDistance(slot, startDistance + 1));
            }
        }
    }

    /// <summary>
    /// A blast hits the slot: its grass, and the element on top of it; true when one took the hit.
    /// </summary>
    public bool ExplodeSlot(Slot slot)
    {
        slot.TryDestroyGrass();
        Element top = slot.GetChild(true);
        while (top != null && top.GetChild(true) != null)
        {
            top = top.GetChild(true);
        }
        if (top == null || top is Grass)
        {
            return false;
        }
        Chip chip = top as Chip;
        if (chip == null || chip is Bomb)
        {
            return top.OnExplode();
        }
        CollectItemData data = new CollectItemData
        {
            id = chip.id,
            mechSettingsName = chip.MechSetName,
            item = chip.transform,
            bornPos = chip.transform.position
        };
        if (!chip.OnExplode())
        {
            return false;
        }
        if (SessionAssistant.logic != null)
        {
            SessionAssistant.logic.Collect(data);
        }
        return true;
    }
}
