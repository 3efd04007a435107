/*
 * A tutorial step on the board's slots: the step's centre slot and the slot beside it (the shown
 * swap), and the slots that the player may touch; the others take no input while the step plays.
 */
using System.Collections.Generic;
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine.FUE
{
    /// <summary>
    /// InitSlots has to run before SetAvailColliders, which walks availSlots; BlockNearSlots with
    /// block false undoes every lock it set.
    /// </summary>
    public abstract class FUEBaseSlotAction : FUEPowerupAction
    {
        [SerializeField]
        protected FUESlotStepData data;

        protected List<SceneSlot> availSlots = new List<SceneSlot>();

        /// <summary>
        /// Holds just the elements this class locked, so unblocking leaves other locks as they
        /// were.
        /// </summary>
        private readonly List<Element> _blockedElements = new List<Element>();

        protected void InitSlots()
        {
            FieldAssistant field = FieldAssistant.Instance;
            // Vector2 coordinates are cast to int, so (2.9, 3) picks slot (2, 3); the centre and
            // near slots go in first, without the checks below.
            centerSlot = new SceneSlot(field.GetSlot((int)data.centerSlot.x, (int)data.centerSlot.y));
            nearSlot = new SceneSlot(field.GetSlot((int)data.nearSlot.x, (int)data.nearSlot.y));
            availSlots.Clear();
            availSlots.Add(centerSlot);
            availSlots.Add(nearSlot);
            if (data.availSlots != null)
            {
                foreach (Vector2 position in data.availSlots)
                {
                    Slot slot = field.GetSlot((int)position.x, (int)position.y);
                    // Positions with no slot, or naming a slot already listed, are left out.
                    if (slot != null && availSlots.Find(x => x.Slot == slot) == null)
                    {
                        availSlots.Add(new SceneSlot(slot));
                    }
                }
            }
        }

        protected void SetAvailColliders(bool enable)
        {
            foreach (SceneSlot sceneSlot in availSlots)
            {
                // Entries whose slot is null are skipped.
                if (sceneSlot.Slot == null)
                {
                    continue;
                }
                foreach (Collider2D collider in sceneSlot.Slot.GetComponents<Collider2D>())
                {
                    collider.enabled = enable;
                }
            }
        }

        /// <summary>
        /// Locks (or unlocks) the swaps of what lies beside slot, but for the one on except.
        /// </summary>
        protected void BlockNearSlots(Slot slot, Slot except, bool block)
        {
            // Unblocking ignores slot and except: it frees every recorded element, skipping
            // destroyed ones, and forgets them.
            if (!block)
            {
                foreach (Element element in _blockedElements)
                {
                    if (element)
                    {
                        element.LockSwap = false;
                    }
                }
                _blockedElements.Clear();
                return;
            }
            if (slot == null)
            {
                return;
            }
            foreach (Side side in Utils.straightSides)
            {
                Slot near = slot[side];
                if (near == null || near == except)
                {
                    continue;
                }
                // The last child of the neighbouring slot is the one locked.
                Element top = near.GetChild(true);
                // An element already locked is not recorded, so a later unblock does not free a
                // lock set elsewhere.
                if (top != null && !top.LockSwap)
                {
                    top.LockSwap = true;
                    _blockedElements.Add(top);
                }
            }
        }
    }
}
