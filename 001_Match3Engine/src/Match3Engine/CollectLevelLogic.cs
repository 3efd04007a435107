/*
 * The rules of a level whose goals are to collect items: each goal names an item id and how many
 * to collect. Collect counts an item towards its goal while the goal is short; the level is
 * complete when every goal is reached, and finished when it is complete or the moves have run out.
 * Extra moves (bought or rewarded) add to the moves left. The pieces set off give the level energy.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace Match3Engine
{
    public class CollectLevelLogic
    {
        public class CollectingProgressData
        {
            public int id;
            public int need;
            public int collected;

            public bool IsReached
            {
                get { return collected >= need; }
            }
        }

        public int MovesCount;
        public int TournamentPoints;

        /// <summary>
        /// The level's analytics.
        /// </summary>
        public readonly LevelAnalyticsCollector AnalyticsCollector = new LevelAnalyticsCollector();

        private readonly List<CollectingProgressData> _progress = new List<CollectingProgressData>();
        private bool _firstMoveMaked;

        public CollectLevelLogic(int moves, IEnumerable<CollectingProgressData> goals)
        {
            MovesCount = moves;
            _progress.AddRange(goals);
        }

        public CollectingProgressData[] Progress
        {
            get { return _progress.ToArray(); }
        }

        public bool IsComplete
        {
            get { return _progress.TrueForAll(x => x.IsReached); }
        }

        public bool IsFinished
        {
            get { return IsComplete || MovesCount <= 0; }
        }

        public bool IsFirstMoveMaked
        {
            get { return _firstMoveMaked; }
        }

        public void ProcessFirstMove()
        {
            _firstMoveMaked = true;
        }

        /// <summary>
        /// Counts the item towards its goal (and a tournament point); false when no goal wants it.
        /// </summary>
        public bool Collect(CollectItemData data)
        {
            CollectingProgressData goal = _progress.Find(x => x.id == data.id && !x.IsReached);
            if (goal == null)
            {
                return false;
            }
            goal.collected++;
            TournamentPoints++;
            return true;
        }

        /// <summary>
        /// The ids of the goals still short (with withReached, of every goal).
        /// </summary>
        public List<int> GetNeedCollectList(bool withReached)
        {
            List<int> ids = new List<int>();
            foreach (CollectingProgressData goal in _progress)
            {
                if (withReached || !goal.IsReached)
                {
                    ids.Add(goal.id);
                }
            }
            return ids;
        }

        public bool IsTileNeedForCompleteTarget(int id)
        {
            return _progress.Exists(x => x.id == id && !x.IsReached);
        }

        /// <summary>
        /// What flies from a collected piece to its counter: a copy of the piece's object, where it stands.
        /// </summary>
        public UnityEngine.GameObject GetCollectItem(UnityEngine.Transform source)
        {
            UnityEngine.GameObject item = UnityEngine.Object.Instantiate(source.gameObject);
            item.transform.position = source.position;
            return item;
        }

        /// <summary>
        /// The energy that the pieces set off have given the level; OnCollectEnergy hears each gift.
        /// </summary>
        public int Energy;

        public UnityAction<int> OnCollectEnergy;

        public void CollectEnergy(int count, Chip source)
        {
            Energy += count;
            if (OnCollectEnergy != null)
            {
                OnCollectEnergy(count);
            }
        }

        /// <summary>
        /// Counts the changes of the board's standing pieces (a dish gone): what was worked out
        /// from the board before is out of date once it has moved on.
        /// </summary>
        public int MovementID;

        public void MovementIDChanged()
        {
            MovementID++;
        }

        /// <summary>
        /// A slot whose plain fruit a bomb given by a reward may take the place of.
        /// </summary>
        public bool RandomSlotForBombCondition(Slot slot)
        {
            return slot.GetChip() is Berry && !slot.GetChip().destroing;
        }

        /// <summary>
        /// A slot whose plain fruit a rainbow given by a reward may take the place of.
        /// </summary>
        public bool RandomSlotForRainbowCondition(Slot slot)
        {
            return RandomSlotForBombCondition(slot);
        }

        public void AddExtraMoves(int count)
        {
            MovesCount += count;
        }

        public void ApplyGoods(Goods goods)
        {
            ExtraMoves extraMoves = goods as ExtraMoves;
            if (extraMoves != null)
            {
                AddExtraMoves(extraMoves.Count);
            }
            ExtraBundle bundle = goods as ExtraBundle;
            if (bundle != null)
            {
                AddExtraMoves(bundle.MovesCount);
            }
        }
    }
}
