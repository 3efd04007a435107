/*
 * The board of the level in play: its slots on a grid (holes have none), every chip on it, and the
 * special items cached by their type. Gravity lets each chip drop into the empty slot on its slot's
 * gravity side, one cell at a time, until none can move; a chip under a gravity lock stays. Fill
 * drops new chips of the level's colours (those that the level's mini logics allow; a mini logic's
 * own piece through it) into the empty slots that have no slot above them, and lets them fall, until
 * the board is full; a collector takes the collectable piece that comes down
 * into its slot. New elements come from the content's prefabs by name,
 * else from the item prefab of the mechanic set of that name, else as a blank object holding the element.
 */
using System;
using System.Collections.Generic;
using Match3Engine.Core;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Match3Engine
{
    public class FieldAssistant : MonoSingleton<FieldAssistant>, Match3Field
    {
        public float slotOffset = 0.85f;

        private readonly List<Slot> _allSlots = new List<Slot>();
        private readonly List<Chip> _allChips = new List<Chip>();

        public List<Slot> allSlots
        {
            get { return _allSlots; }
        }

        public List<Chip> allChips
        {
            get { return _allChips; }
        }

        /// <summary>
        /// The berries on the board.
        /// </summary>
        public List<Berry> allBerries
        {
            get { return GetChips<Berry>(); }
        }

        /// <summary>
        /// The board that this field manager keeps.
        /// </summary>
        public Match3Field Match3Field
        {
            get { return this; }
        }

        /// <summary>
        /// The colours (chip ids) that new chips take.
        /// </summary>
        public List<int> chipColors = new List<int>();

        private Slot[,] _slots = new Slot[0, 0];
        private readonly Dictionary<Type, List<object>> _cachedItems = new Dictionary<Type, List<object>>();

        public int Width
        {
            get { return _slots.GetLength(0); }
        }

        public int Height
        {
            get { return _slots.GetLength(1); }
        }

        /// <summary>
        /// Makes the board: a slot at each cell where hasSlot holds (every cell without it).
        /// </summary>
        public void CreateField(int width, int height, Func<int, int, bool> hasSlot = null)
        {
            RemoveField();
            _slots = new Slot[width, height];
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    if (hasSlot != null && !hasSlot(x, y))
                    {
                        continue;
                    }
                    Slot slot = new GameObject("Slot_" + x + "_" + y).AddComponent<Slot>();
                    slot.transform.SetParent(transform, false);
                    slot.transform.localPosition = new Vector3((x - (width - 1) * 0.5f) * slotOffset, (y - (height - 1) * 0.5f) * slotOffset, 0f);
                    slot.x = x;
                    slot.y = y;
                    slot.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(slotOffset, slotOffset);
                    _slots[x, y] = slot;
                    allSlots.Add(slot);
                }
            }
        }

        public void RemoveField()
        {
            foreach (Slot slot in allSlots)
            {
                if (slot != null)
                {
                    Destroy(slot.gameObject);
                }
            }
            allSlots.Clear();
            allChips.Clear();
            _cachedItems.Clear();
            _slots = new Slot[0, 0];
        }

        public Slot GetSlot(int x, int y)
        {
            if (x < 0 || y < 0 || x >= Width || y >= Height)
            {
                return null;
            }
            return _slots[x, y];
        }

        public bool IsSlotLocked(Slot slot)
        {
            return slot == null || slot.locked || slot.waitChip;
        }

        public List<T> GetChips<T>() where T : Chip
        {
            List<T> result = new List<T>();
            foreach (Chip chip in allChips)
            {
                T typed = chip as T;
                if (typed != null && !typed.destroing)
                {
                    result.Add(typed);
                }
            }
            return result;
        }

        /// <summary>
        /// Adds to result the slots of source that the predicate accepts.
        /// </summary>
        public void GetSlotlist(List<Slot> source, Func<Slot, bool> predicate, ref List<Slot> result)
        {
            if (result == null)
            {
                result = new List<Slot>();
            }
            foreach (Slot slot in source)
            {
                if (slot != null && predicate(slot))
                {
                    result.Add(slot);
                }
            }
        }

        /// <summary>
        /// A random slot that every condition accepts, or null.
        /// </summary>
        public Slot GetRandomSlot(params Func<Slot, bool>[] conditions)
        {
            List<Slot> found = allSlots.FindAll(slot =>
            {
                foreach (Func<Slot, bool> condition in conditions)
                {
                    if (!condition(slot))
                    {
                        return false;
                    }
                }
                return true;
            });
            return found.Count > 0 ? found[Random.Range(0, found.Count)] : null;
        }

        /// <summary>
        /// The chip of a random slot that the condition accepts leaves the board and a bomb of that radius
        /// takes its place; appearEffect asks for the bomb's appearance, which is art.
        /// </summary>
        public void ReplaceRandomChipToPowerup(int radius, Func<Slot, bool> condition, bool appearEffect)
        {
            Slot slot = TakeRandomChip(condition);
            if (slot != null)
            {
                GetNewElement<Bomb>(Constants.BOMB, slot).Radius = radius;
            }
        }

        /// <summary>
        /// The chip of a random slot that the condition accepts leaves the board and a rainbow takes its place.
        /// </summary>
        public void ReplaceRandomChipToRainbow(Func<Slot, bool> condition)
        {
            Slot slot = TakeRandomChip(condition);
            if (slot != null)
            {
                GetNewElement<Rainbow>(Constants.RAINBOW, slot);
            }
        }

        /// <summary>
        /// The chip of a random slot that the condition accepts leaves the board (for a piece that takes
        /// its place); null when no slot is accepted.
        /// </summary>
        public Slot TakeRandomChip(Func<Slot, bool> condition)
        {
            Slot slot = GetRandomSlot(condition);
            if (slot != null)
            {
                slot.GetChip().HideChip();
            }
            return slot;
        }

        public void CacheItem(object item)
        {
            List<object> items;
            if (!_cachedItems.TryGetValue(item.GetType(), out items))
            {
                items = new List<object>();
                _cachedItems.Add(item.GetType(), items);
            }
            if (!items.Contains(item))
            {
                items.Add(item);
            }
        }

        public void RemoveCachedItem(object item)
        {
            List<object> items;
            if (_cachedItems.TryGetValue(item.GetType(), out items))
            {
                items.Remove(item);
            }
        }

        public List<T> GetItems<T>()
        {
            List<T> result = new List<T>();
            foreach (KeyValuePair<Type, List<object>> pair in _cachedItems)
            {
                if (typeof(T).IsAssignableFrom(pair.Key))
                {
                    foreach (object item in pair.Value)
                    {
                        result.Add((T)item);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A new element made from the content's prefab of that name, else from the item prefab of
        /// its mechanic set.
        /// </summary>
        public T GetNewElement<T>(string elementName) where T : Element
        {
            T element;
            MechanicSet set;
            if (ContentAssistant.HasInstance && ContentAssistant.Instance.HasItem(elementName))
            {
                element = ContentAssistant.Instance.GetItem<T>(elementName);
            }
            else if ((set = GameManager.Match3Module.GetMechanicSetByName(LevelLoadController.Match3Type, elementName)) != null && set.itemPrefab != null)
            {
                element = Instantiate(set.itemPrefab).GetComponent<T>();
            }
            else
            {
                element = new GameObject(elementName).AddComponent<T>();
            }
            element.name = elementName;
            return element;
        }

        /// <summary>
        /// A new element made from the content's prefab of that name, put into parent.
        /// </summary>
        public T GetNewElement<T>(string elementName, Element parent) where T : Element
        {
            T element = GetNewElement<T>(elementName);
            if (parent != null)
            {
                parent.Insert(element, parent.GetChilds().Count);
            }
            return element;
        }

        /// <summary>
        /// A new plain chip (a berry) of that colour in the slot.
        /// </summary>
        public Chip GetNewSimpleChip(Slot slot, int colorId)
        {
            Chip chip = GetNewElement<Berry>(Constants.BERRY);
            chip.id = colorId;
            slot.Insert(chip, slot.GetChilds().Count);
            return chip;
        }

        /// <summary>
        /// Drops chips into the empty slots below them until none can move; true when one moved.
        /// </summary>
        public bool Gravity()
        {
            bool movedAny = false;
            bool moved = true;
            while (moved)
            {
                moved = false;
                foreach (Slot slot in allSlots)
                {
                    if (slot == null || slot.locked || slot.GetChip() != null)
                    {
                        continue;
                    }
                    Slot above = slot.topSlot;
                    if (above == null)
                    {
                        continue;
                    }
                    Chip chip = above.GetChip();
                    if (chip == null || chip.destroing || chip.LockGravity || above.LockGravity)
                    {
                        continue;
                    }
                    slot.Insert(chip, slot.GetChilds().Count);
                    moved = true;
                    movedAny = true;
                }
            }
            return movedAny;
        }

        /// <summary>
        /// Each collector takes the collectable piece that has come down into its slot; true when
        /// one was taken.
        /// </summary>
        private bool CollectDropOuts()
        {
            bool collected = false;
            foreach (Slot slot in allSlots)
            {
                Collector collector = slot != null ? slot.GetSubstrate<Collector>() : null;
                ICollectableItem item = collector != null ? slot.GetChip() as ICollectableItem : null;
                if (item == null)
                {
                    continue;
                }
                collector.OnChipInserted(item);
                collector.TryCollectTarget();
                collector.OnChipRemoved();
                collected |= slot.GetChip() == null;
            }
            return collected;
        }

        /// <summary>
        /// Fills the board: new chips of the level's colours drop in at the top of each column
        /// and fall; true when a chip moved or came in.
        /// </summary>
        public bool Fill()
        {
            bool changed = Gravity();
            changed |= CollectDropOuts();
            bool added = true;
            while (added)
            {
                added = false;
                foreach (Slot slot in allSlots)
                {
                    if (slot == null || slot.locked || slot.GetChip() != null || slot.topSlot != null || chipColors.Count == 0)
                    {
                        continue;
                    }
                    // The level's mini logics hold back the pieces that they allow no more of, and bring in their own.
                    List<int> colors = MiniLogicAssistant.HasInstance ? chipColors.FindAll(MiniLogicAssistant.Instance.IsSpawnAllowed) : chipColors;
                    int color = colors.Count > 0 ? colors[Random.Range(0, colors.Count)] : chipColors[0];
                    if (!MiniLogicAssistant.HasInstance || !MiniLogicAssistant.Instance.TrySpawn(slot, color))
                    {
                        GetNewSimpleChip(slot, color);
                    }
                    added = true;
                }
                if (added)
                {
                    changed = true;
                    Gravity();
                }
            }
            return changed;
        }
    }
}
