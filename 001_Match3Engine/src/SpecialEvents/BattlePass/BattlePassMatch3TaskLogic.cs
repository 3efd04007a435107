/*
 * Runs the battle pass collectible mechanic inside a match-3 level. When enabled, StartLevel swaps
 * random eligible Berry chips for present chips built from mechanic sets and hooks OnGenerate into
 * SlotGenerator, so newly generated chips can also become presents while the present and collected
 * caps allow; FinishLevel removes the hook. Collecting a tagged present through OnColorChipCollect
 * raises EventLevelScore and plays a fly effect, and OnLevelWasFinished adds that score to the
 * event item. TryExitFromLevel can show a quit dialog whose accept button discards the level's
 * score and retries.
 */
using CustomTween;
using DG.Tweening;
using Match3Engine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SpecialEvents.BattlePass
{
    public class BattlePassMatch3TaskLogic : Match3TaskLogicEventPart, IMatch3ColorChipHandler
    {
        [Header("Mechanic params"), SerializeField] private AssetBundleMechanicsSettings _mechanicsSettings;
        [SerializeField] private string _mechSetName = "Berry";
        /// <summary>
        /// Scales the score of each collected present; it starts at 1, is not serialized and
        /// changes only through SetMultiplier.
        /// </summary>
        [NonSerialized] private int _multiplier = 1;
        [SerializeField] private string _chipTag;
        [SerializeField] private int _chipScoreValue;

        [Header("Spawning params")] public int InitialPresentCount;
        public int PresentCountCap;
        public int CollectedCountCap;
        public int SpawnChancePercent;
        private const int HUNDRED_PERCENTS = 100;
        /// <summary>
        /// Presents on the field and presents collected this level; both gate OnGenerate and are
        /// reset in StartLevel.
        /// </summary>
        private int _currentPresentCount;
        private int _currentCollectedCount;

        [Header("Other params")]
        [SerializeField] private bool _openDialogAfterWin = false;
        [SerializeField] private string _quitDialogName;
        [SerializeField] private DOTweenHelper _tweenHelper;
        [SerializeField] private AssetBundleGameObject _flyPointsPrefab;
        [SerializeField] private string _flySetName = string.Empty;
        [Header("Collect Points"), SerializeField] private Vector3 _endPointOffset = new Vector3(0, 10, 0);

        private BattlePassEventItem _eventItem;
        private MechanicsSettings MechanicsSettings => _mechanicsSettings.GetSource();

        /// <summary>
        /// Score earned in the current level, added to the event item only when the level finishes;
        /// the quit dialog also displays it.
        /// </summary>
        public int EventLevelScore { get; private set; }

        public override void OnInit()
        {
            _eventItem = EventItem as BattlePassEventItem;
        }

        public override void StartLevel()
        {
            if (IsEnabled())
            {
                base.StartLevel();
                _currentCollectedCount = 0;
                // Only presents actually placed are counted: asking for 5 when only 3 slots
                // qualify leaves countLeft at 2, so 3 presents are on the field.
                var countLeft = SpawnInitialChips(InitialPresentCount);
                _currentPresentCount = InitialPresentCount - countLeft;
                EventLevelScore = 0;
                // Stays subscribed until FinishLevel removes it, so every chip generated in
                // between is offered to OnGenerate.
                SlotGenerator.GenerationHandler += OnGenerate;
            }
        }

        /// <summary>
        /// Picks random replaceable slots without repeats, because each slot is removed from the
        /// candidate list once tried. It swaps the slot's Berry for the present whose mechanic set
        /// is named _mechSetName plus the chip Id, e.g. "Berry3" for Id 3 with the default name. A
        /// slot with no such set is skipped without using up the count. Returns how many presents
        /// could not be placed.
        /// </summary>
        private int SpawnInitialChips(int count)
        {
            var slots = GameManager.Match3Module.FieldManager.Match3Field.allSlots.FindAll(IsReplaceable);
            int randomSlotIndex;
            Slot slot;
            Berry chip;
            MechanicSet mechSet;
            while (count > 0 && slots.Count > 0)
            {
                //выбираем слот для замены
                randomSlotIndex = Random.Range(0, slots.Count);
                slot = slots[randomSlotIndex];
                slots.RemoveAt(randomSlotIndex);
                chip = slot.GetChild<Berry>(false);
                if (chip == null)
                {
                    continue;
                }

                // получаем мех сет презента
                mechSet = MechanicsSettings.GetMechanicSetByName($"{_mechSetName}{chip.Id}");
                if (mechSet == null)
                {
                    continue;
                }

                // прячем картинку, ставим соответственный презент
                chip.HideChip();
                SetMechanicToSlot(slot, mechSet);

                count--;
            }

            return count;
        }

        /// <summary>
        /// Excludes slots that are waiting for a chip, locked slots or locked chips, and chips
        /// whose color a level target still needs, so presents never take away target tiles.
        /// </summary>
        bool IsReplaceable(Slot slot)
        {
            Berry chip = slot.GetChild<Berry>(false);
            return chip != null && !slot.waitChip 
                                && !slot.LockReplace 
                                && !chip.LockReplace 
                                && !SessionAssistant.logic.IsTileNeedForCompleteTarget(chip.Id);
        }

        public override IEnumerator FinishLevel()
        {
            SlotGenerator.GenerationHandler -= OnGenerate;
            return base.FinishLevel();
        }

        // метод, возвращающий, можно ли на данный слот генерировать чип c данного места спавна
        public bool OnGenerate(SlotGenerator slotGen)
        {
            // если уже есть фишка, то не меняем её
            if (slotGen.slot.GetChild<Chip>(false))
            {
                // A present is only ever put into an empty slot; the method returns true only
                // after it has placed one itself.
                return false;
            }

            //если на поле уже достаточно количество, то не меняем данную фишку
            if (_currentPresentCount >= PresentCountCap || _currentCollectedCount >= CollectedCountCap)
            {
                return false;
            }

            // с заданным шансом меняем данную фишку на презент
            int generateProbability = Random.Range(0, HUNDRED_PERCENTS) + 1;
            // The integer Random.Range excludes its upper bound, so the roll is 1..100; with
            // SpawnChancePercent 30, rolls 1 to 30 pass, which is a 30% chance.
            if (generateProbability > SpawnChancePercent)
            {
                return false;
            }

            // получаем номер подарка
            string mechSetName = $"{_mechSetName}{ChipSet.GetRandomLizardId()}";
            // The color is chosen by ChipSet.GetRandomLizardId; if that color has no mechanic set,
            // no present is generated.
            MechanicSet mechSet = MechanicsSettings.GetMechanicSetByName(mechSetName);
            if (mechSet == null)
            {
                return false;
            }

            SetMechanicToSlot(slotGen.slot, mechSet);
            // This counter is the one compared against PresentCountCap above, and it goes down
            // again when a present is collected.
            _currentPresentCount++;
            return true;
        }

        //заменяем чип на подарок
        private static void SetMechanicToSlot(Slot slot, MechanicSet mechSet)
        {
            // Instantiates the prefab's Chip component as a child of the slot, inserts it, snaps
            // it to the slot position, then plays its appear sound.
            var newChip = Instantiate(mechSet.itemPrefab.GetComponent<Chip>(), slot.transform);
            newChip.name = mechSet.name;
            slot.Insert(newChip);
            newChip.transform.position = slot.transform.position;
            MonoSingleton<AudioAssistant>.Instance.Shot(newChip.AudioFXData.AppearClipName);
        }

        /// <summary>
        /// Обработка сбора чипа
        /// </summary>
        /// <param name="chip">Чип</param>
        public void OnColorChipCollect(Chip chip)
        {
            // проверяем, что это нужный нам презент
            if (chip.ContainsTag(_chipTag) && _eventItem.Score + _currentCollectedCount < _eventItem.MaxScore)
            {
                // Collection stops counting once the stored event score plus presents collected
                // this level reaches MaxScore: with Score 98 and MaxScore 100, only two more
                // presents are counted.
                _currentPresentCount--;
                _currentCollectedCount++;
                // Each present adds _chipScoreValue times the current multiplier, e.g. 5 × 2 = 10.
                EventLevelScore += _chipScoreValue * _multiplier;
                AddFlyChip(chip);
            }
        }

        public void AddFlyChip(Chip chip)
        {
            // Needs both the tween helper and a loaded prefab; otherwise no effect plays. The
            // effect flies from the chip to a point _endPointOffset away (10 units up by default)
            // and is destroyed when its tween completes.
            if (_tweenHelper != null && _flyPointsPrefab.GetSource())
            {
                var effect = Instantiate(_flyPointsPrefab.GetSource(), chip.transform.position, Quaternion.identity);
                effect.gameObject.SetActive(true);
                var endPos = chip.transform.position + _endPointOffset;
                var tween = _tweenHelper.Play(effect.transform, effect.transform.position, endPos, _flySetName);
                tween.OnComplete(() => { Destroy(effect.gameObject); }); 
            }
        }

        /// <summary> Обработка конца уровня </summary>
        public override void OnLevelWasFinished(LevelFinishData levelFinishData)
        {
            // A level with no collected presents leaves the event untouched, and the base handling
            // is skipped as well.
            if (EventLevelScore > 0)
            {
                base.OnLevelWasFinished(levelFinishData);
                _eventItem.AddScore(EventLevelScore);
                if (_openDialogAfterWin && !_eventItem.IsEventEnd())
                {
                    _eventItem.ShowPopup();
                }
            }
        }

        public override bool TryExitFromLevel(Action tryAgainCallback, Action exitToMainScene, ref bool isDialogOpened)
        {
            // Every path returns true; the method only decides whether to show the quit dialog
            // first. The dialog is skipped when the event is unavailable, nothing was earned, or
            // no dialog name is set.
            if (!_eventItem.IsAvailable() || EventLevelScore <= 0 || string.IsNullOrEmpty(_quitDialogName))
            {
                return true;
            }

            // isDialogOpened is passed by ref, so repeated exit attempts do not open a second
            // dialog.
            if (!isDialogOpened)
            {
                var dialog = ManagerLocator.Get<IDialogManager>().GetDialog<BaseDialog>(_quitDialogName);
                if (dialog)
                {
                    isDialogOpened = true;
                    dialog.Open(
                        x =>
                        {
                            if (x.CallbackType == PopupCallbackType.Accepted)
                            {
                                // Accepting broadcasts ResetProgress to all task logic handlers
                                // and zeroes this level's score so that it is never added, then
                                // runs the retry callback.
                                EventManager.Instance.Call<IMatch3TaskLogicHandler>(y => y.ResetProgress());
                                EventLevelScore = 0;
                                EventHelper.SafeCall(tryAgainCallback);
                            }
                        },
                        _eventItem);
                }
            }

            return true;
        }

        public override bool IsEnabled()
        {
            // Disabled in PVP levels and once the event item is at max score, which also keeps
            // StartLevel from spawning presents.
            return base.IsEnabled() && LevelLoadController.Match3Type != Match3Type.PVP && !_eventItem.IsMaxScore();
        }

        public override void SetMultiplier(int value)
        {
            _multiplier = value;
        }
    }
}
