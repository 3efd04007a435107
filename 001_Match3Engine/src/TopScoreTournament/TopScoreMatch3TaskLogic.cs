/*
 * Runs a tournament scoring mechanic in a match-3 level. StartLevel swaps some existing Berry
 * chips for collectible chips built from named mechanic sets and subscribes OnGenerate to the slot
 * generator. OnGenerate may spawn more collectibles until the present or collected cap is reached,
 * and FinishLevel unsubscribes it. Collecting a chip with the configured tag goes through
 * AddPoints, which updates both counters and adds points times the multiplier. A level finished
 * with positive points posts them to the tournament event item and the main UI.
 */
using DG.Tweening;
using Match3Engine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Match3Engine.ChipSet;

namespace TopScoreTournament
{
    //Трекинг очков  
    public class TopScoreMatch3TaskLogic : Match3TaskLogicEventPart, IMatch3ColorChipHandler
    {
        [Header("Mechanic params")]
        [SerializeField] AssetBundleMechanicsSettings _mechanicsSettings;
        [SerializeField] string _chipTag;
        [SerializeField] int _chipScoreValue;
        [Header("Spawning params")]
        public int InitialPresentCount;
        public int PresentCountCap;
        public int CollectedCountCap;
        /// <summary>
        /// Prefix of mechanic set names; a chip id is appended, so prefix "Berry" and id 3 look up
        /// the set "Berry3".
        /// </summary>
        [SerializeField] string _mechSetName = "Berry";

        public int SpawnChancePercent;
        public int TournamentPoints { get; private set; }

        const int HUNDRED_PERCENTS = 100;
        int _currentPresentCount = 0;
        int _currentCollectedCount = 0;
        [SerializeField] CustomTween.DOTweenHelper _tweenHelper;
        [SerializeField] AssetBundleGameObject _flyPointsPrefab;
        [Header("Collect Points")]
        [SerializeField] Vector3 _startPointOffset = new Vector3(0.2f, 0, 0);
        [SerializeField] Vector3 _endPointOffset = new Vector3 (0, 10, 0);
        [SerializeField] string _flySetName = "FlyingPoints";
        [NonSerialized] int _multiplier = 1;
        TournamentEventItem _tournamentEventItem;

        MechanicsSettings MechanicsSettings => _mechanicsSettings.GetSource();

        public override void OnInit()
        {
            _tournamentEventItem = EventItem as TournamentEventItem;
        }

        public override void StartLevel()
        {
            base.StartLevel();

            _currentCollectedCount = 0;

            // Counts only the replacements actually made: with InitialPresentCount 5 and only 3
            // usable slots, notReplaced is 2 and the present count starts at 3.
            int notReplaced = SpawnInitialChips(InitialPresentCount);
            _currentPresentCount = InitialPresentCount - notReplaced;

            TournamentPoints = 0;
            // Must be matched by the removal in FinishLevel, or the handler keeps firing after the
            // level.
            SlotGenerator.GenerationHandler += OnGenerate;
            TournamentPointsInMatch3DialogPart tournPointsPart = ManagerLocator.Get<IDialogManager>().
                GetDialogByName<TournamentPointsInMatch3DialogPart>("TournamentPointsInMatch3DialogPart");
            tournPointsPart.SetTPointsCount(0);
        }

        /// <summary>
        /// Picks random replaceable slots without repeats and swaps each Berry for the set named
        /// after its id. It returns how many of the requested count could not be placed; a slot
        /// leaves the candidate list even when its set is missing.
        /// </summary>
        int SpawnInitialChips(int count)
        {
            List<Slot> availableSlots = GameManager.Match3Module.FieldManager.Match3Field.allSlots.FindAll(IsReplaceable);
            int randomIndex = 0;
            Berry oldChip = null;
            Slot randomSlot = null;
            MechanicSet mechSet = null;
            while(count > 0 && availableSlots.Count > 0)
            {
                randomIndex = UnityEngine.Random.Range(0, availableSlots.Count);
                randomSlot = availableSlots[randomIndex];
                availableSlots.RemoveAt(randomIndex);

                oldChip = randomSlot.GetChild<Berry>();
                if (oldChip == null)
                    continue;

                mechSet = MechanicsSettings.GetMechanicSetByName(_mechSetName + oldChip.Id);
                if (mechSet == null) continue;

                oldChip.HideChip();
                SetMechanicToSlot(randomSlot, mechSet);
                count--;
            }
            return count;
        }

        /// <summary>
        /// A slot qualifies only if it holds a Berry, is not waiting for a chip, nothing locks
        /// replacement, and the Berry's id is not needed for the level target.
        /// </summary>
        bool IsReplaceable(Slot slot)
        {
            Berry chip = slot.GetChild<Berry>();
            return chip != null &&
                !slot.waitChip &&
                !slot.LockReplace &&
                !chip.LockReplace &&
                !SessionAssistant.logic.IsTileNeedForCompleteTarget(chip.Id);
        }

        public override IEnumerator FinishLevel()
        {
            SlotGenerator.GenerationHandler -= OnGenerate;
            return base.FinishLevel();
        }

        /// <summary>
        /// Returns true only when it placed a collectible in the generating slot; an occupied slot,
        /// a reached cap, a failed roll or a missing mechanic set all return false.
        /// </summary>
        public bool OnGenerate(SlotGenerator slotGen)
        {
            if (slotGen.slot.GetChild<Chip>())
                return false;
            if (_currentPresentCount >= PresentCountCap || _currentCollectedCount >= CollectedCountCap)
                return false;

            // Range with int bounds excludes the upper bound, so the roll is 1 to 100; with
            // SpawnChancePercent 25, rolls 1 to 25 spawn, 0 never spawns and 100 always does.
            var spawnRoll = UnityEngine.Random.Range(0, HUNDRED_PERCENTS) + 1;
            if (spawnRoll > SpawnChancePercent)
                return false;

            string mechSetName = _mechSetName + GetRandomLizardId();
            MechanicSet mechSet = MechanicsSettings.GetMechanicSetByName(mechSetName);
            if (mechSet == null)
                return false;
            SetMechanicToSlot(slotGen.slot, mechSet);
            _currentPresentCount++;
            return true;
        }

        static void SetMechanicToSlot(Slot slot, MechanicSet mechSet)
        {
            Chip chip = UnityEngine.Object.Instantiate(mechSet.itemPrefab.GetComponent<Chip>(), slot.transform);
            chip.name = mechSet.name;
            slot.Insert(chip);
            chip.transform.position = slot.transform.position;

            AudioAssistant.Instance.Shot(chip.AudioFXData.AppearClipName);
        }

        public void OnColorChipCollect(Chip chip)
        {
            if (chip.ContainsTag(_chipTag))
            {
                AddPoints(_chipScoreValue, chip);
            }
        }

        /// <summary>
        /// With a base value of 10 and a multiplier of 2, TournamentPoints grows by 20; the flying
        /// effect is given the base value.
        /// </summary>
        void AddPoints(int points, Chip chip)
        {
            if (chip != null)
            {
                _currentPresentCount--;
                _currentCollectedCount++;
                int summPoints = points * _multiplier;
                TournamentPoints += summPoints;
                AddFlyChip(points, chip, FlyingElementAnimType.M3ArcWithScale);
            }
        }

        public override void OnLevelWasFinished(LevelFinishData levelFinishData)
        {
            // Nothing is posted, and the base handler is not run, when the level earned no points.
            if (TournamentPoints > 0)
            {
                base.OnLevelWasFinished(levelFinishData);
                PostTPoints();
            }
        }

        void AddFlyChip(int points, Chip chip, FlyingElementAnimType flyingElementAnimType)
        {
            // Skipped without a tween helper or prefab source; otherwise the effect rises by
            // _endPointOffset from the chip and is destroyed when its tween completes.
            if (_tweenHelper != null && _flyPointsPrefab.GetSource())
            {
                GameObject effect = UnityEngine.Object.Instantiate(_flyPointsPrefab.GetSource(), chip.transform.position, Quaternion.identity);
                effect.gameObject.SetActive(true);
                Vector3 dest = chip.transform.position + _endPointOffset;
                var tween = _tweenHelper.Play(effect.transform, effect.transform.position, dest, _flySetName);

                tween.OnComplete(() =>
                {
                    UnityEngine.Object.Destroy(effect.gameObject);
                });
            }
        }


        void PostTPoints()
        {
            int showPoints = TournamentPoints;
            if (_tournamentEventItem != null && showPoints > 0)
            {
                _tournamentEventItem.AddScores(showPoints);
            }

            UIGameWindow mainUI = UIMainController.Instance.MainUIDialog;
            if (mainUI != null)
            {
                mainUI.SetAddedTPointsCount(showPoints);
            }
        }

        public override bool IsEnabled()
        {
            // The mechanic is off in PVP levels even when the base logic enables it.
            return base.IsEnabled() && LevelLoadController.Match3Type != Match3Type.PVP;
        }

        public override void SetMultiplier(int value)
        {
            _multiplier = value;
        }
    }
}
