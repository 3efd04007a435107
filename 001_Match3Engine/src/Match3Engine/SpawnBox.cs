/*
 * A big piece over four slots: its own (the lower left) and the slots above, above right and right
 * of it, which it locks while it stands (it neither falls nor swaps). SpawnRoutine puts new pieces
 * (GetSpawnChip, items that take part in no match) in place of the fruits round it that
 * AllowedChipPredicate accepts, one after another, and tells OnSpawnComplete how many came and how
 * many found no slot.
 */
using System.Collections;
using System.Collections.Generic;
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine
{
    public abstract class SpawnBox : Chip
    {
        public float spawnDelay = 0.1f;

        protected override void Awake()
        {
            base.Awake();
            LockGravity = true;
            LockSwap = true;
            _lockMatch = true;
        }

        public override Element Parent
        {
            get { return base.Parent; }
            set
            {
                base.Parent = value;
                if (parentSlot != null)
                {
                    foreach (Side side in new[] { Side.Top, Side.TopRight, Side.Right })
                    {
                        Slot covered = parentSlot[side];
                        if (covered != null)
                        {
                            covered.LinkChip(this);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Whether a new piece may take the place of the slot's chip: a fruit with nothing over it.
        /// </summary>
        protected virtual bool AllowedChipPredicate(Slot slot)
        {
            Chip chip = slot.GetChip();
            return !slot.locked && chip is Berry && !chip.destroing && chip.GetFirstAbility() == null;
        }

        protected abstract Chip GetSpawnChip();

        protected abstract void OnSpawnComplete(int spawnedCount, int missingCount, bool destroyChip);

        /// <summary>
        /// The slots round the box, the ring about its four.
        /// </summary>
        private List<Slot> GetSlotsAround()
        {
            List<Slot> around = new List<Slot>();
            FieldAssistant field = FieldAssistant.Instance;
            for (int x = parentSlot.x - 1; x <= parentSlot.x + 2; x++)
            {
                for (int y = parentSlot.y - 1; y <= parentSlot.y + 2; y++)
                {
                    bool inside = x >= parentSlot.x && x <= parentSlot.x + 1 && y >= parentSlot.y && y <= parentSlot.y + 1;
                    Slot slot = field.GetSlot(x, y);
                    if (!inside && slot != null)
                    {
                        around.Add(slot);
                    }
                }
            }
            return around;
        }

        protected IEnumerator SpawnRoutine(int count, bool destroyChip)
        {
            List<Slot> free = GetSlotsAround().FindAll(AllowedChipPredicate);
            int spawned = 0;
            while (spawned < count && free.Count > 0)
            {
                Slot slot = free[Random.Range(0, free.Count)];
                free.Remove(slot);
                slot.GetChip().OnClear();
                Chip chip = GetSpawnChip();
                chip.LockMatch = true;
                chip.transform.position = _tr.position;
                slot.Insert(chip, slot.GetChilds().Count);
                spawned++;
                yield return new WaitForSeconds(spawnDelay);
            }
            OnSpawnComplete(spawned, count - spawned, destroyChip);
        }
    }
}
