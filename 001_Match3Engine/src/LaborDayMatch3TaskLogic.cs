/*
 * Adds the event's collectible chips to match-3 levels. StartLevel replaces up to
 * InitialPresentCount random eligible berries with event chips, then hooks OnGenerate into
 * SlotGenerator so new slots can spawn more. Spawning is limited by a cap on chips on the board, a
 * cap on chips collected, and a percent chance. Collecting a tagged chip adds _chipScoreValue
 * times the multiplier to EventLevelScore and plays a fly-away effect. When the level finishes,
 * the score goes to LaborDayEventItem. FinishLevel removes the generation hook that StartLevel
 * added, so the two must stay paired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LaborDay;
using Match3Engine;
using UnityEngine;
using Random = UnityEngine.Random;

[Assets.Scripts.Cutscene.NodeGroup("LaborDay")]
public class LaborDayMatch3TaskLogic : Match3TaskLogicEventPart, IMatch3ColorChipHandler
{
    /// <summary>
    /// Resolved from the asset bundle on every access.
    /// </summary>
    private MechanicsSettings MechanicsSettings => _mechanicsSettings.GetSource();
    /// <summary>
    /// Defaults to 1 until SetMultiplier changes it.
    /// </summary>
    [System.NonSerialized]
    private int _multiplier = 1;

    [Header("Mechanic params")]
    [SerializeField] private string _mechSetName = "Berry";
    [SerializeField] private AssetBundleMechanicsSettings _mechanicsSettings;
    [SerializeField] private string _chipTag;
    [SerializeField] private int _chipScoreValue;

    [Header("Spawning params")]
    public int InitialPresentCount;
    public int PresentCountCap;
    public int CollectedCountCap;
    public int SpawnChancePercent;
    private const int HUNDRED_PERCENTS = 100;
    private int _currentPresentCount;
    private int _currentCollectedCount;

    [Header("Other params")]
    [SerializeField] private bool _openDialogAfterWin;
    [SerializeField] private string _quitDialogName;
    [SerializeField] private CustomTween.DOTweenHelper _tweenHelper;
    [SerializeField] private AssetBundleGameObject _flyPointsPrefab;
    
    [Header("Collect Points")]
    [SerializeField] private Vector3 _endPointOffset = new Vector3(0,10,0);
    [SerializeField] private string _flySetName = string.Empty;

    
    public int EventLevelScore { get; private set; }

    private LaborDayEventItem _eventItem;

    public override void OnInit()
    {
        _eventItem = EventItem as LaborDayEventItem;
    }

    public override void StartLevel()
    {
        base.StartLevel();
        _currentCollectedCount = 0;
        var notSpawned = SpawnInitialChips(InitialPresentCount);
        // Chips that could not be placed do not count as present. For example, with
        // InitialPresentCount 5 and 2 left unplaced, the count starts at 3.
        _currentPresentCount = InitialPresentCount - notSpawned;
        EventLevelScore = 0;
        SlotGenerator.GenerationHandler += OnGenerate;
    }

    /// <summary>
    /// Picks random slots from the eligible list, removing each slot tried so none is tried twice.
    /// A slot is skipped when no mechanic set is named _mechSetName plus the berry's Id. Returns
    /// how many chips were left unplaced, which is 0 when all were placed.
    /// </summary>
    private int SpawnInitialChips(int count)
    {
        List<Slot> freeSlots = GameManager.Match3Module.FieldManager.Match3Field.allSlots.FindAll(IsReplaceable);
        int randIndex = 0;
        Berry berry = null;
        Slot slot = null;
        MechanicSet mechSet = null;

        while (count > 0 && freeSlots.Count > 0)
        {
            randIndex = Random.Range(0, freeSlots.Count);
            slot = freeSlots[randIndex];
            freeSlots.RemoveAt(randIndex);
            berry = slot.GetChild<Berry>();
            if (berry == null)
            {
                continue;
            }

            mechSet = MechanicsSettings.GetMechanicSetByName($"{_mechSetName}{berry.Id}");
            if (mechSet == null)
            {
                continue;
            }

            // The original berry is hidden before the event chip is inserted into the same slot.
            berry.HideChip();
            SetMechanicToSlot(slot, mechSet);
            --count;
        }

        return count;
    }

    /// <summary>
    /// A slot is eligible when it holds a berry, is not waiting for a chip, neither slot nor berry
    /// is locked against replacement, and the berry's colour is not needed for a level target.
    /// </summary>
    private bool IsReplaceable(Slot slot)
    {
        Berry berry = slot.GetChild<Berry>();
        return berry != null && !slot.waitChip && !slot.LockReplace && !berry.LockReplace && !SessionAssistant.logic.IsTileNeedForCompleteTarget(berry.Id);
    }

    public override IEnumerator FinishLevel()
    {
        SlotGenerator.GenerationHandler -= OnGenerate;
        return base.FinishLevel();
    }

    /// <summary>
    /// Returns true only when it inserted an event chip into the generated slot.
    /// </summary>
    public bool OnGenerate(SlotGenerator slotGen)
    {
        if (slotGen.slot.GetChild<Chip>())
        {
            return false;
        }

        if (_currentPresentCount >= PresentCountCap || _currentCollectedCount >= CollectedCountCap)
        {
            return false;
        }

        // Random.Range with ints excludes its upper bound, so the roll is 1 to 100. With
        // SpawnChancePercent 30, rolls 1 to 30 spawn; 0 never spawns, and 100 or more always does.
        int roll = Random.Range(0, HUNDRED_PERCENTS) + 1;
        if (roll > SpawnChancePercent)
        {
            return false;
        }
        
        string mechSetName = $"{_mechSetName}{ChipSet.GetRandomLizardId()}";
        MechanicSet mechSet = MechanicsSettings.GetMechanicSetByName(mechSetName);
        if (mechSet == null)
        {
            return false;
        }

        SetMechanicToSlot(slotGen.slot, mechSet);
        ++_currentPresentCount;
        return true;
    }

    /// <summary>
    /// Instantiates the chip under the slot, inserts it, snaps it to the slot position and plays
    /// its appear sound.
    /// </summary>
    private static void SetMechanicToSlot(Slot slot, MechanicSet mechSet)
    {
        var chip = UnityEngine.Object.Instantiate(mechSet.itemPrefab.GetComponent<Chip>(), slot.transform);
        chip.name = mechSet.name;
        slot.Insert(chip);
        chip.transform.position = slot.transform.position;
        MonoSingleton<AudioAssistant>.Instance.Shot(chip.AudioFXData.AppearClipName);
    }

    public void OnColorChipCollect(Chip chip)
    {
        // Stops counting once the event score plus this level's collected count reaches MaxScore.
        // For example, with Score 98, MaxScore 100 and 2 collected, later chips score nothing.
        // This compares a count of chips, not score points.
        if (chip.ContainsTag(_chipTag) && _eventItem.Score + _currentCollectedCount < _eventItem.MaxScore)
        {
            // Lowering the present count lets OnGenerate spawn a replacement until
            // CollectedCountCap is reached.
            --_currentPresentCount;
            ++_currentCollectedCount;
            EventLevelScore += _chipScoreValue * _multiplier;
            AddFlyChip(chip);
        }
    }

    public void AddFlyChip(Chip chip)
    {
        // The effect appears only when both the tween helper and the prefab exist; it flies by
        // _endPointOffset and is destroyed when the tween completes.
        if (_tweenHelper != null && _flyPointsPrefab.GetSource()) 
        {
            var effect = Instantiate(_flyPointsPrefab.GetSource(), chip.transform.position, Quaternion.identity); 
            effect.gameObject.SetActive(true);

            var toPosition = chip.transform.position + _endPointOffset;
            var tween = _tweenHelper.Play(effect.transform, effect.transform.position, toPosition, _flySetName, null, null, null, -1);
            tween.OnComplete(() =>
            {
                Destroy(effect.gameObject);
            });
        }    
    }
    
    public override void OnLevelWasFinished(LevelFinishData levelFinishData)
    {
        // A level with no event score skips the base call as well.
        if (EventLevelScore > 0)
        {
            base.OnLevelWasFinished(levelFinishData);
            _eventItem.AddScore(EventLevelScore);
            if (_openDialogAfterWin && !_eventItem.IsEventEnd())
            {
                _eventItem.ShowPopup(false, null, true);
            }
        }
    }

    public override bool TryExitFromLevel(Action tryAgainCallback, Action exitToMainScene, ref bool isDialogOpened)
    {
        // When the event is unavailable, nothing was earned, or no quit dialog is set, the retry
        // callback runs straight away.
        if (!_eventItem.IsAvailable() || EventLevelScore <= 0 || string.IsNullOrEmpty(_quitDialogName))
        {
            EventHelper.SafeCall(tryAgainCallback);
            return true;
        }

        // isDialogOpened is passed by ref, so repeated exit attempts open the quit dialog only
        // once.
        if (!isDialogOpened)
        {
            var dialog = ManagerLocator.Get<IDialogManager>().GetDialog<BaseDialog>(_quitDialogName);
            if (dialog)
            {
                isDialogOpened = true;
                dialog.Open(
                    x =>
                    {
                        if (x.CallbackType == PopupCallbackType.Accepted && tryAgainCallback != null)
                        {
                            // On accept, every IMatch3TaskLogicHandler resets its progress before
                            // the retry callback runs.
                            EventManager.Instance.Call<IMatch3TaskLogicHandler>(task => { task.ResetProgress(); });
                            EventHelper.SafeCall(tryAgainCallback);
                        }
                    }, _eventItem);
            }
        }

        // Returns true on every path.
        return true;
    }

    public override void ResetProgress()
    {
        EventLevelScore = 0;
    }

    public override bool IsEnabled()
    {
        // Disabled in PVP levels and once the player has been shown the maximum score.
        return base.IsEnabled() && LevelLoadController.Match3Type != Match3Type.PVP && !_eventItem.IsMaxScore();
    }

    public override void SetMultiplier(int value)
    {
        _multiplier = value;
    }
}
