/*
 * A chest piece that, once cleared or collected, reports itself to the session's collect logic,
 * plays the crush sound and destroys itself. Collect first checks that the chip can interact and
 * rests on its slot, and marks it destroing. GetSlotForBRocket looks for a bomb rocket target in
 * this order: the slot along gravity, a portal exit if that slot is missing, then both diagonals
 * in random order. CheckBottomSlot decides whether each candidate ends the search.
 */
using UnityEngine;
using Core.InputModule.GameHandlers;
using System.Linq;

namespace Match3Engine
{
    public class CraigsChestItem : Chip, ICollectableItem, IDropOutTargetAnalyzer, ITargetAnalyzer
    {
        [SerializeField] SpriteRenderer mainSp;
        [SerializeField] Sprite[] sprites;

        public void InitializeArt(int id)
        {
            if (id < sprites.Length)
                mainSp.sprite = sprites[id];
        }

        public void Collect()
        {
            // The exact position comparison skips a chip that is not resting on its slot's
            // position.
            if (!CanInteract() || parentSlot.transform.position != transform.position)
                return;
            destroing = true;
            CollectItem();
        }

        public override string MechSetName { get { return "CraigsChestItem"; } }

        public void CollectItem()
        {
            CollectLevelLogic cll = SessionAssistant.logic;
            CollectItemData itemData = new CollectItemData
            {
                id = 304,
                mechSettingsName = MechSetName,
                item = transform,
                bornPos = transform.position,
            };
            cll.Collect(itemData);
            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.CrushClipName, 0f);
            DestroyChip();
        }

        public override void OnClick(IHandlerVisitor visitor)
        {
            visitor.OnClick((Chip)this);
        }

        public override void OnSwap(IHandlerVisitor visitor, Side swapSide)
        {
            visitor.OnSwap(this, swapSide);
        }

        public Slot GetSlotForBRocket()
        {
            // A truthy GetChild(false) result makes the chest's own slot the target.
            if (GetChild(false))
                return parentSlot;
            Slot targ = parentSlot[parentSlot.gravitySide];
            // With no neighbour along gravity, a portal substrate redirects the search to the slot
            // it connects to.
            if (!targ && parentSlot.GetSubstrate<Portal>())
                targ = parentSlot.GetSubstrate<Portal>().Connected.slot;
            if (targ && CheckBottomSlot(ref targ))
                return targ;
            // random picks which diagonal is tried first, and the other is tried next. For
            // example, with Bottom gravity, 1 tries LowerLeft and then LowerRight.
            int random = Random.Range(0, 2);
            targ = parentSlot[GetSlideGravitySide(parentSlot.gravitySide, random)];
            if (targ && CheckBottomSlot(ref targ))
                return targ;
            targ = parentSlot[GetSlideGravitySide(parentSlot.gravitySide, random > 0 ? 0 : 1)];
            if (targ && CheckBottomSlot(ref targ))
                return targ;
            return null;
        }

        /// <summary>
        /// Returns true when the search should stop, with slot holding the result, which may be
        /// null. False means the next candidate should be tried. Water rejects the slot outright.
        /// </summary>
        public bool CheckBottomSlot(ref Slot slot)
        {
            if (slot.GetChild<Water>(true))
            {
                slot = null;
                return false;
            }
            Chip child = slot.GetChild<Chip>(false);
            if (child != null)
            {
                // An animal below gives the chest's own slot only on an animal road, otherwise
                // null, but it still ends the search.
                if (child is Animal)
                {
                    slot = parentSlot;
                    if (!parentSlot.GetSubstrate<AnimalRoad>())
                        slot = null;
                    return true;
                }
                if (child is ITargetAnalyzer)
                {
                    slot = (child as ITargetAnalyzer).GetSlotForBRocket();
                    return true;
                }
                Slot target = slot;
                // Walks along gravity past slots already held in unavailableTargetSlots, and gives
                // null on running off the board.
                while (target != null && BombRocket.unavailableTargetSlots.Contains(target))
                    target = target[target.gravitySide];
                slot = target;
                if (target == null)
                    return true;
                child = slot.GetChild<Chip>(false);
                // If the first unclaimed slot holds another analyzer, choosing the target is
                // handed to it.
                if (child is ITargetAnalyzer)
                {
                    slot = (child as ITargetAnalyzer).GetSlotForBRocket();
                    return true;
                }
                return true;
            }
            // With no chip, the slot is accepted only if GetChild(true) returns something.
            if (slot.GetChild(true))
                return true;
            return false;
        }

        /// <summary>
        /// Maps a gravity side to one of its two diagonals: rand above zero picks the first one
        /// listed, otherwise the second. Other sides give Side.Null.
        /// </summary>
        public Side GetSlideGravitySide(Side mainSide, int rand)
        {
            switch (mainSide)
            {
                case Side.Bottom: return rand > 0 ? Side.LowerLeft : Side.LowerRight;
                case Side.Top: return rand > 0 ? Side.UpperLeft : Side.UpperRight;
                case Side.Right: return rand > 0 ? Side.UpperRight : Side.LowerRight;
                case Side.Left: return rand > 0 ? Side.LowerLeft : Side.UpperLeft;
            }
            return Side.Null;
        }

        public override bool OnClear()
        {
            // Clearing always collects, without the interact and position checks that Collect
            // applies.
            CollectItem();
            return true;
        }

        public override bool OnDefaultClick(Slot selected)
        {
            // With no rainbow on the selected slot, the base click runs and true is returned. With
            // a rainbow, false is returned and the base click is skipped.
            if (selected == null || !selected.GetChild<Rainbow>(false))
            {
                base.OnDefaultClick(selected);
                return true;
            }
            return false;
        }

        public override bool OnSwapBoosterSwap(Side swapSide)
        {
            // Applies the same rainbow test to the neighbour in the swap direction, with no base
            // call.
            Slot selected = parentSlot[swapSide];
            if (selected == null || !selected.GetChild<Rainbow>(false))
                return true;
            return false;
        }
    }
}
