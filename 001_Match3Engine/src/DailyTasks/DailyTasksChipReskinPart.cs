/*
 * Daily-task part that reskins berries into a tagged chip variant during a match-3 level and
 * counts collected tagged chips toward the goal. StartLevel runs only when the part is enabled and
 * no conflict event's color-chip handler is enabled. It then replaces up to InitialPresentCount
 * random berries and registers OnGenerate with the slot generator; FinishLevel unregisters it.
 * Each collected tagged chip lowers the present count and raises the collected count. When the
 * current goal is this part's goal, it also adds 1 temporary progress, with a flying points effect
 * only if no conflict event is active.
 */
using Match3Engine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;
namespace DailyTasks
{
    public class DailyTasksChipReskinPart : DailyTasksPart
    {
        [Header("Mechanic params")] 
        [SerializeField] private AssetBundleMechanicsSettings _mechanicsSettings;
        [SerializeField] private DailyTasksGoals _goal;
        
        /// <summary>
        /// Prefix of the mechanic set name; the berry or random lizard id is appended, e.g. "Berry"
        /// and id 3 give "Berry3".
        /// </summary>
        [SerializeField] private string _mechSetName = "Berry";
        [SerializeField] private string _chipTag;

        [SerializeField] private int _chipScoreValue;

        [Header("Spawning params")] 
        public int InitialPresentCount;
        public int PresentCountCap;
        public int CollectedCountCap;
        /// <summary>
        /// Percent chance from 0 to 100 that OnGenerate turns a generated slot into a tagged chip.
        /// </summary>
        public int SpawnChancePercent;

        [Header("Reskin Conficts")]
        [SerializeField] private List<string> _conflictEventsId;

        private const int HUNDRED_PERCENTS = 100;
        
        /// <summary>
        /// Tagged chips now on the field and tagged chips collected this level; both caps in
        /// OnGenerate read these.
        /// </summary>
        private int _currentPresentCount;
        private int _currentCollectedCount;

        private MechanicsSettings MechanicsSettings => _mechanicsSettings.GetSource();
        
        public override void OnColorChipCollect(Chip chip)
        {
            ProcessReskins(chip);
        }
        
        protected void ProcessReskins(Chip chip)
        {
            if (!string.IsNullOrEmpty(_chipTag) && chip.ContainsTag(_chipTag))
            {
                _currentCollectedCount++;
                _currentPresentCount--;
            }
            
            if (_goal == CurrentGoal && !string.IsNullOrEmpty(_chipTag) && chip.ContainsTag(_chipTag))
            {
                // With a conflict event active, progress is still added but without the flying
                // effect.
                if (!HasActiveConflictEvents())
                {
                    AddTempProgress(1, () => PlayPointsAnim(1, chip.transform.position, FlyingElementAnimType.M3UpThenTarget));
                }
                else
                {
                    AddTempProgress(1);
                }
            }
        }

        /// <summary>
        /// True if any listed event exists, is available and has an enabled
        /// Match3TaskLogicEventPart that implements IMatch3ColorChipHandler.
        /// </summary>
        protected bool HasActiveConflictEvents()
        {
            for (int i = 0; i < _conflictEventsId.Count; i++)
            {
                var evt = GameController.Instance.SpecialEvents.GetSpecialItemById(_conflictEventsId[i]);
                if (evt != null && evt.IsAvailable())
                {
                    var part = evt.GetPart<Match3TaskLogicEventPart>(x => x is IMatch3ColorChipHandler);
                    if (part != null && part.IsEnabled())
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        
        private int SpawnInitialChips(int count)
        {
            // Each slot is drawn at random and removed from the list, so no slot is used twice.
            // The return value is how many could not be placed, e.g. count 5 with 3 usable slots
            // returns 2.
            var replaceableSlots = GameManager.Match3Module.FieldManager.Match3Field.allSlots.FindAll(IsReplaceable);
            
            int randomIndex = 0;
            Berry berry = null;
            Slot slot = null;
            MechanicSet mechanicSet = null;
            while (count > 0 && replaceableSlots.Count > 0)
            {
                randomIndex = Random.Range(0, replaceableSlots.Count);
                slot = replaceableSlots[randomIndex];
                replaceableSlots.RemoveAt(randomIndex);
                
                berry = slot.GetChild<Berry>();
                if (berry == null)
                {
                    continue;
                }
                                
                // A berry with no matching mechanic set is skipped and does not use up the count.
                mechanicSet = MechanicsSettings.GetMechanicSetByName($"{_mechSetName}{berry.Id}");
                if (mechanicSet == null)
                {
                    continue;
                }
                                
                berry.HideChip();
                SetMechanicToSlot(slot, mechanicSet);
                count--;
            }

            return count;
        }

        /// <summary>
        /// A slot qualifies when its berry exists, nothing is waiting for the slot, neither is
        /// locked against replacement, and the level target does not need that berry id.
        /// </summary>
        private bool IsReplaceable(Slot slot)
        {
            var berry = slot.GetChild<Berry>();
            return berry != null && !slot.waitChip && !slot.LockReplace && !berry.LockReplace && !SessionAssistant.logic.IsTileNeedForCompleteTarget(berry.Id);
        }
        
        public override IEnumerator FinishLevel()
        {
            SlotGenerator.GenerationHandler -= OnGenerate;
            
            return base.FinishLevel();
        }
        
        public override void PlayPointsAnim(int addCount, Vector3 startPos, FlyingElementAnimType flyingElementAnimType)
        {
            // Skipped when the tween helper or fly prefab is missing; the effect flies to startPos
            // plus _endPointOffset and is destroyed when the tween ends.
            if (_tweenHelper != null && _flyPointsPrefab.GetSource())
            {
                var effect = Instantiate(_flyPointsPrefab.GetSource(), startPos, Quaternion.identity);
                effect.gameObject.SetActive(true);
                var endPos = startPos + _endPointOffset;
                var tween = _tweenHelper.Play(effect.transform, effect.transform.position, endPos, _flySetName);
                tween.OnComplete(() => Destroy(effect.gameObject));
            }
        }
        
        public bool OnGenerate(SlotGenerator slotGen)
        {
            // Returns true only when it inserted a tagged chip; at either cap it declines.
            if (_currentPresentCount >= PresentCountCap || _currentCollectedCount >= CollectedCountCap)
            {
                return false;
            }

            // Roll is 1 to 100 inclusive and spawns when it is at most SpawnChancePercent, so 30
            // gives a 30% chance, 0 never spawns and 100 always does.
            var result = Random.Range(0, HUNDRED_PERCENTS) + 1;
            if (result > SpawnChancePercent)
            {
                return false;
            }
            
            var key = $"{_mechSetName}{ChipSet.GetRandomLizardId()}";
            var mechanicSet = MechanicsSettings.GetMechanicSetByName(key);
            if (mechanicSet == null)
            {
                return false;
            }
            SetMechanicToSlot(slotGen.slot, mechanicSet);
            
            _currentPresentCount++;
            return true;
        }
        
        /// <summary>
        /// Instantiates the set's chip under the slot, inserts it, snaps it to the slot position
        /// and plays its appear sound.
        /// </summary>
        private static void SetMechanicToSlot(Slot slot, MechanicSet mechSet)
        {
            var tnt = UnityEngine.Object.Instantiate(mechSet.itemPrefab.GetComponent<Chip>(), slot.transform);
            tnt.name = mechSet.name;
            slot.Insert(tnt);
            tnt.transform.position = slot.transform.position;
            AudioAssistant.Instance.Shot(tnt.AudioFXData.AppearClipName);
        }

        public override void StartLevel()
        {
            if (IsEnabled())
            {
                base.StartLevel();
                if (!HasActiveConflictEvents())
                {
                    _currentCollectedCount = 0;
                    var unsetCount = SpawnInitialChips(InitialPresentCount);
                    // Present count is what was actually placed, e.g. 4 requested with 1 unset
                    // gives 3.
                    _currentPresentCount = InitialPresentCount - unsetCount;
                    SlotGenerator.GenerationHandler += OnGenerate;
                }
            }
        }
    }
}
