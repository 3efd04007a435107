/*
 * Tracks a player rating built from per-type hit counts, each worth a configured number of points.
 * Init wraps every saved record from StorageController's Progress in a RatingItem and builds a
 * display list from all configured settings. It then backfills KeysSpent hits from level progress
 * and recomputes Progress.Rating from the saved hits, so it must run before any event handler.
 * OnStreak and OnMatchComplete feed AddHit, which raises both the saved hit count and
 * Progress.Rating. Availability depends on cloned condition nodes that must all report true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using UnityEngine;

namespace PlayerRating
{
    [CreateAssetMenu(fileName = "RatingController", menuName = "Scriptable Objects/Statistics/RatingController")]
    public class RatingController : ScriptableObject
    {
        [SerializeField]
        AssetBundleScriptableObject _settingsSO;
        [NonSerialized]
        RatingSettings _settings;

        /// <summary>
        /// Resolved on first read by casting the asset behind _settingsSO with as, so it returns
        /// null if that asset is not a RatingSettings; the cache is not serialized.
        /// </summary>
        public RatingSettings Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = _settingsSO.GetSource() as RatingSettings;
                }
                return _settings;
            }
        }

        Dictionary<StatisticsItemType, RatingItemSettings> _itemSettings;
        /// <summary>
        /// Built once from Settings; ToDictionary throws if two settings share a type, and lookups
        /// throw for a saved type missing from the settings.
        /// </summary>
        protected Dictionary<StatisticsItemType, RatingItemSettings> ItemSettings
        {
            get
            {
                if (_itemSettings == null)
                {
                    _itemSettings = Settings.ratingItems.ToDictionary(x => x.type, x => x);
                }
                return _itemSettings;
            }
        }

        /// <summary>
        /// Items backed by saved records and kept sorted by type; setting their Hits writes into
        /// the records held in Progress.RatingItems.
        /// </summary>
        public List<RatingItem> ratingItems;
        /// <summary>
        /// One item per configured setting, created without a saved record, so each reports zero
        /// hits.
        /// </summary>
        public List<RatingItem> allRatingItems;

        /// <summary>
        /// Clones of conditionList, so updating them leaves the serialized nodes untouched.
        /// </summary>
        [NonSerialized]
        protected List<ConditionNode> runtimeConditions;

        [SerializeField]
        public List<ConditionNode> conditionList = new List<ConditionNode>();

        public void Init()
        {
            ratingItems = new List<RatingItem>();
            allRatingItems = new List<RatingItem>();
            if (MonoSingleton<StorageController>.Instance.Progress.RatingItems != null && MonoSingleton<StorageController>.Instance.Progress.RatingItems.Count > 0)
            {
                for (int i = 0; i < MonoSingleton<StorageController>.Instance.Progress.RatingItems.Count; i++)
                {
                    var savedItem = MonoSingleton<StorageController>.Instance.Progress.RatingItems[i];
                    AddNewRatingItem(ref savedItem);
                }
            }

            for (int i = 0; i < Settings.ratingItems.Count; i++)
            {
                var rItem = new RatingItem();
                rItem.ApplySettings(Settings.ratingItems[i]);
                allRatingItems.Add(rItem);
            }

            // Must follow the wrapping above, because AddHit looks in ratingItems before it
            // creates a new record.
            GetInitialRating();

            // Overwrites the running total that AddHit built, including the backfill, with the sum
            // over all saved hits.
            FixRating();
        }

        /// <summary>
        /// Raises KeysSpent hits to levelsCompleted, taken as Match3Level minus Stars. With
        /// Match3Level 10, Stars 3 and a record of 5 hits, 7 - 5 = 2 hits are added; with no record
        /// the count becomes 8 and 8 hits are added. A gap of zero or less adds nothing.
        /// </summary>
        void GetInitialRating()
        {
            var levelsPlayed = 0;
            var keyItem = MonoSingleton<StorageController>.Instance.Progress.RatingItems == null ?
                null : MonoSingleton<StorageController>.Instance.Progress.RatingItems.Find(item => item.type ==(int) StatisticsItemType.KeysSpent);
            var levelsCompleted = MonoSingleton<StorageController>.Instance.Progress.Match3Level - MonoSingleton<StorageController>.Instance.Progress.Stars;
            if (keyItem != null)
            {
                levelsPlayed = keyItem.hits;
            }
            else //no info about player played-but-failed levels
            {
                levelsCompleted++;
            }

            int missingRating = levelsCompleted - levelsPlayed;
            if (missingRating > 0)
            {
                AddHit(StatisticsItemType.KeysSpent, missingRating);
            }
        }

        /// <summary>
        /// Adds up hits times the configured rating for each record, e.g. 4 hits at 10 plus 2 at 5
        /// gives 50; this is skipped when there is no record list.
        /// </summary>
        void FixRating()
        {
            if (MonoSingleton<StorageController>.Instance.Progress.RatingItems != null)
            {
                var sum = MonoSingleton<StorageController>.Instance.Progress.RatingItems.Sum(i => i.hits * ItemSettings[(StatisticsItemType)i.type].rating);
                MonoSingleton<StorageController>.Instance.Progress.Rating = sum;
            }
        }

        /// <summary>
        /// Creates the record list and a zero-hit record when needed, then adds hitCount to hits
        /// and hitCount times ratingPerHit to Progress.Rating; 3 hits at 10 points add 30.
        /// </summary>
        public void AddHit(StatisticsItemType type, int hitCount = 1)
        {
            var item = ratingItems.Find(x => x.type == type);
            if (item == null)
            {
                if (MonoSingleton<StorageController>.Instance.Progress.RatingItems == null)
                {
                    MonoSingleton<StorageController>.Instance.Progress.RatingItems = new List<RatingItemSavedData>();
                }
                var item2 = new RatingItemSavedData() { type = (int)type };
                MonoSingleton<StorageController>.Instance.Progress.RatingItems.Add(item2);
                item = AddNewRatingItem(ref item2);
            }
            item.Hits += hitCount;

            MonoSingleton<StorageController>.Instance.Progress.Rating += item.ratingPerHit * hitCount;
        }

        /// <summary>
        /// The item shares the record object, so its hit changes land in Progress; the list is
        /// re-sorted by type after each add.
        /// </summary>
        private RatingItem AddNewRatingItem(ref RatingItemSavedData savedItem)
        {
            
            var item = new RatingItem(ref savedItem);
            item.ApplySettings(ItemSettings[(StatisticsItemType)savedItem.type]);
            ratingItems.Add(item);
            ratingItems.Sort((x, y) => x.type.CompareTo(y.type));
            return item;
        }

        /// <summary>
        /// Only a run of three or more levels counts, and then always as a single hit.
        /// </summary>
        public void OnStreak(int progressLevels)
        {
            if (progressLevels >= 3)
            {
                AddHit(StatisticsItemType.StreakEvent, 1);
            }
        }

        /// <summary>
        /// LosingStreak + 1 is the attempt number: 0 prior losses gives a first-attempt hit, 1 a
        /// second, 2 a third, and longer streaks give nothing.
        /// </summary>
        public void OnMatchComplete()
        {
            switch (MonoSingleton<StorageController>.Instance.Progress.LosingStreak + 1)
            {
                case 1:
                    AddHit(StatisticsItemType.Match3FirstAttempt, 1);
                    break;
                case 2:
                    AddHit(StatisticsItemType.Match3SecondAttempt, 1);
                    break;
                case 3:
                    AddHit(StatisticsItemType.Match3ThirdAttempt, 1);
                    break;
            }
        }

        /// <summary>
        /// Each runtime condition is updated before GetState is read; an empty list counts as
        /// available.
        /// </summary>
        public bool IsAvailable()
        {
            for (int i = 0; i < ConditionList.Count; i++)
            {
                ConditionNode node = ConditionList[i];
                node.Update();
            }
            return ConditionList.Count <= 0 || ConditionList.TrueForAll(x => x.GetState());
        }

        /// <summary>
        /// Clones each serialized node once per instance; later edits to conditionList are not
        /// picked up.
        /// </summary>
        public List<ConditionNode> ConditionList
        {
            get
            {
                if (null == runtimeConditions)
                {
                    runtimeConditions = new List<ConditionNode>();
                    for (int i = 0; i < conditionList.Count; i++)
                    {
                        ConditionNode node = (ConditionNode)conditionList[i].Clone();
                        runtimeConditions.Add(node);
                    }
                }
                return runtimeConditions;
            }
        }

        public List<RatingItem> GetAllRatingItems()
        {
            return allRatingItems;
        }
    }
}
