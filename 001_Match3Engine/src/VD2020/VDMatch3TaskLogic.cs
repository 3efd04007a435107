/*
 * Adds the event's collectible tiles to match-3 levels and counts the points they give. At level
 * start it resets counters and subscribes to the slot generator, which then places a tile on a
 * fixed schedule until a cap is passed; regular levels also convert a random number of eligible
 * berries once the field is ready, while the guided level places tiles at configured cells. Each
 * collected tile adds points and plays a flying effect to the points panel. At finish it
 * unsubscribes and hands the level's points to the event item.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Cutscene;
using DG.Tweening;
using Match3Engine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VD2020 {
    [NodeGroup("VD2020")]
    public class VDMatch3TaskLogic : Match3TaskLogicEventPart, IMatch3ColorChipHandler, IEventHandler {
        private const string VD_LEVEL_POINTS_PART = "VDLevelPointsDialog";

        [SerializeField]
        private string _mechSetName;

        [SerializeField]
        private int _pointsByCollectedItem = 1;

        [SerializeField]
        private int _spawnFrequency = 5;

        [SerializeField]
        private int _maxChangeTilesCount;

        [SerializeField]
        private MinMaxValueInt _startChangeTilesCount;

        /// <summary>
        /// Guided-level layout: which colour it applies to, which level number, and the field cells
        /// that receive tiles.
        /// </summary>
        [Serializable]
        public class FUELevel {
            public int goalId;
            public int levelNum;
            public Vector2Int[] fueLevelSettings;
        }

        [Header("FUE Settings")]
        [SerializeField]
        private int fueLevelElementColorId;
        [SerializeField]
        private FUELevel[] _fueLevels;
        [SerializeField]
        private AssetBundleMechanicsSettings _mechanicsSettings;

        [NonSerialized]
        private int _generatedBerryWSCount;

        /// <summary>
        /// Generator calls since the last spawn; reset to zero after each spawn.
        /// </summary>
        [NonSerialized]
        private int _currentGenCount;

        [NonSerialized]
        private VDEventItem _eventItem;
        public int Points { get; private set; }


        public override void OnInit() {
            _eventItem = EventItem as VDEventItem;
        }

        /// <summary>
        /// Counters and UI are reset before the settings check, so a level without mechanics
        /// settings still starts at zero points but gets no tiles or generator hook.
        /// </summary>
        public override void StartLevel() {
            Points = 0;
            _generatedBerryWSCount = 0;
            _currentGenCount = 0;

            _eventItem.LastAddedScores = 0;
            _eventItem.LastAddedScoresIncludeMod = 0;

            BasePointsInMatch3DialogPart part = ManagerLocator.Get<IDialogManager>().GetDialogByName<BasePointsInMatch3DialogPart>(VD_LEVEL_POINTS_PART);
            if (part != null) {
                part.SetTPointsCount(Points);
            }
            
            MechanicsSettings settings = _mechanicsSettings.GetSource();
            if (settings == null) {
                return;
            }

            SlotGenerator.GenerationHandler += OnGenerate;
            if (LevelLoadController.Match3Type == Match3Type.FUE) {
                FUELevel level = GetFueLevel(fueLevelElementColorId);
                // Tiles are placed only when the FUE entry for the configured colour matches the
                // loaded level number; cells outside the field are skipped.
                if (level != null && level.levelNum == LevelLoadController.Instance.currLevelData.fieldData.LevelNumber) {
                    int berryId = fueLevelElementColorId;
                    MechanicSet set = settings.GetMechanicSetByName(_mechSetName + berryId);
                    Match3Field field = GameManager.Match3Module.FieldManager.Match3Field;

                    for (int i = 0; i < level.fueLevelSettings.Length; i++) {
                        Slot slot = field.GetSlot(level.fueLevelSettings[i].x, level.fueLevelSettings[i].y);
                        if (slot == null) {
                            continue;
                        }

                        // Any chip already in the cell is hidden before the tile is inserted.
                        if (slot.GetChild<Chip>(false) != null) {
                            slot.GetChild<Chip>(false).HideChip();
                        }
                        GetNewVDBerryWSElement(set.itemPrefab.GetComponent<VDBerryWS>(), slot);
                    }
                }
            }
            
        }

        /// <summary>
        /// Spawns on every (_spawnFrequency + 1)th call: with 5, calls 1 to 5 return false and the
        /// 6th places a tile of a random colour and returns true.
        /// </summary>
        public bool OnGenerate(SlotGenerator slotGen) {
            if (++_currentGenCount > _spawnFrequency) {
                _currentGenCount = 0;
                int berryId = ChipSet.GetRandomLizardId();
                MechanicsSettings settings = _mechanicsSettings.GetSource();
                MechanicSet set = settings.GetMechanicSetByName(_mechSetName + berryId);
                VDBerryWS berrysToSplit = GetNewVDBerryWSElement(set.itemPrefab.GetComponent<VDBerryWS>(), slotGen.slot);
                AudioAssistant.Instance.Shot(berrysToSplit.AudioFXData.AppearClipName, 0f);

                // The check follows the spawn, so with a cap of 3 the handler unsubscribes after
                // the placed count reaches 4.
                if (_generatedBerryWSCount > _maxChangeTilesCount) {
                    SlotGenerator.GenerationHandler -= OnGenerate;
                }
                return true;
            }
            return false;
        }

        public override IEnumerator OnStartFieldProcessesFinished() {
            if (LevelLoadController.Match3Type != Match3Type.FUE) {
                SetVDBerryWSElementsOnField();
            }
            yield break;
        }

        /// <summary>
        /// Converts min(eligible slots, random start count) berries; e.g. 10 eligible and a roll of
        /// 3 converts 3, each keeping the berry's colour.
        /// </summary>
        private void SetVDBerryWSElementsOnField() {
            MechanicsSettings settings = _mechanicsSettings.GetSource();
            if (settings == null) {
                return;
            }
            Match3Field field = GameManager.Match3Module.FieldManager.Match3Field;

            List<Slot> allowedSlots = new List<Slot>();
            FieldAssistant.Instance.GetSlotlist(GameManager.Match3Module.FieldManager.Match3Field.allSlots, AllowedChipPredicate, ref allowedSlots);

            int numBerryForSplit = _startChangeTilesCount.GetRandom();

            int size = Mathf.Min(allowedSlots.Count, numBerryForSplit);

            int berryId = ChipSet.GetRandomLizardId();
            for (int i = 0; i < size; i++) {
                int index = UnityEngine.Random.Range(0, allowedSlots.Count);
                Slot slot = allowedSlots[index];
                // Removing the chosen slot keeps picks distinct.
                allowedSlots.RemoveAt(index);
                Berry berry = slot.GetChild<Berry>(false);
                if (berry != null) {
                    berry.HideChip();
                    berryId = berry.Id;
                    GetNewVDBerryWSElement(settings.GetMechanicSetByName(_mechSetName + berryId).itemPrefab.GetComponent<VDBerryWS>(), slot);
                }
            }
        }

        /// <summary>
        /// Creates the tile under the slot at index 0, centres it and counts it toward the spawn
        /// cap.
        /// </summary>
        private VDBerryWS GetNewVDBerryWSElement(VDBerryWS origin, Slot sl) {
            VDBerryWS berry = UnityEngine.Object.Instantiate(origin, sl.transform);
            berry.name = _mechSetName;
            sl.Insert(berry, 0);
            berry.transform.localPosition = Vector3.zero;

            _generatedBerryWSCount++;

            return berry;
        }

        /// <summary>
        /// Eligible when the slot is not waiting for a chip, neither slot nor berry blocks
        /// replacement, and the berry's colour is not needed for the level target.
        /// </summary>
        private bool AllowedChipPredicate(Slot slot) {
            Berry berry = slot.GetChild<Berry>(false);
            return !slot.waitChip && !slot.LockReplace && (berry != null && berry as Chip != null && !berry.LockReplace) && !SessionAssistant.logic.IsTileNeedForCompleteTarget(berry.Id);
        }

        /// <summary>
        /// Returns the first entry with the given goal id, or null; StartLevel passes the FUE
        /// colour id here.
        /// </summary>
        public FUELevel GetFueLevel(int goalId) {
            for (int i = 0; i < _fueLevels.Length; i++) {
                if (_fueLevels[i].goalId == goalId) {
                    return _fueLevels[i];
                }
            }

            return null;
        }

        public override bool IsEnabled() {
            return _eventItem.IsUserStartEvent() && _eventItem.IsAvailable();
        }

        /// <summary>
        /// Only event tiles count; each adds _pointsByCollectedItem and flies to the points panel
        /// if it is open.
        /// </summary>
        public void OnColorChipCollect(Chip chip) {
            VDBerryWS vDBerryWS = chip as VDBerryWS;

            if (vDBerryWS != null) {
                Points += _pointsByCollectedItem;
                AddFlyChip(_pointsByCollectedItem, vDBerryWS, FlyingElementAnimType.M3ArcWithScale);
            }
        }

        private void AddFlyChip(int points, VDBerryWS vDBerryWS, FlyingElementAnimType flyingElementAnimType) {
            BasePointsInMatch3DialogPart part = ManagerLocator.Get<IDialogManager>().GetDialogByName<BasePointsInMatch3DialogPart>(VD_LEVEL_POINTS_PART);

            if (vDBerryWS != null && part != null) {
                GameObject fxGameObject = UnityEngine.Object.Instantiate(vDBerryWS.MechSet.collectPrefab);
                fxGameObject.transform.position = vDBerryWS.KulonTr.position;
                part.PlayChipAnim(fxGameObject, points);
            }
        }

        /// <summary>
        /// The generator hook is removed so it stops firing after this level ends.
        /// </summary>
        public override IEnumerator FinishLevel() {
            SlotGenerator.GenerationHandler -= OnGenerate;

            return base.FinishLevel();
        }

        /// <summary>
        /// Points are saved before the base handling, and the event item applies the active
        /// multiplier to them.
        /// </summary>
        public override void OnLevelWasFinished(LevelFinishData levelFinishData) {
            _eventItem.AddCollectedPointsToSave(Points);
            base.OnLevelWasFinished(levelFinishData);
        }
    }
}
