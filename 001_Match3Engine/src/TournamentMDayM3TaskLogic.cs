/*
 * Runs a tournament match-3 level part that awards points for collected Posy chips. StartLevel
 * zeroes the spawn counter, the points and the on-screen points, and hooks OnGenerate into
 * SlotGenerator.GenerationHandler; on one configured level it also swaps every Nut chip for a
 * Posy. Each generation advances a counter that periodically puts a Posy into the generating slot.
 * Each crushed Posy reports through OnPosyCollect, which adds 10 points and flies a collect visual
 * to the points dialog. FinishLevel unhooks the handler, and OnLevelWasFinished sends the total to
 * the tournament item and the game window.
 */
using Match3Engine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TournamentMDayM3TaskLogic : Match3TaskLogicEventPart, IMatch3PosyHandler
{
    public int TournamentPoints { get; private set; }

    [NonSerialized]
    private TournamentEventItem _tournamentEventItem = null;
    private int _currentGenCount = 0;
    [SerializeField][Tooltip("Количество генерация для спама букета с цветами")] private int _minSpawnCount = 9;
    [SerializeField] private string _mechSettingsName = "MotherDayMechanicSO";
    [SerializeField] private string _posyMechSetName = "Posy";
    [SerializeField] private string _fueLevel = "st50007";

    public override void OnInit()
    {
        // The as cast leaves the field null when EventItem is not a TournamentEventItem;
        // PostTPoints then skips adding scores.
        _tournamentEventItem = EventItem as TournamentEventItem;
    }

    public override void StartLevel()
    {
        base.StartLevel();
        _currentGenCount = 0;
        TournamentPoints = 0;
        TournamentPointsInMatch3DialogPart points = ManagerLocator.Get<IDialogManager>().GetDialogByName<TournamentPointsInMatch3DialogPart>("TournamentPointsInMatch3DialogPart");
        points.SetTPointsCount(0);
        // Paired with the removal in FinishLevel; since += adds another entry each time, a second
        // StartLevel without FinishLevel would make OnGenerate run twice per generation.
        SlotGenerator.GenerationHandler += OnGenerate;

        // Only the level whose id equals _fueLevel gets its Nut chips replaced by Posy chips at
        // start.
        if (_fueLevel == MonoSingleton<LevelLoadController>.Instance.currFieldData.LevelId)
        {
            MechanicsSettings settings = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<MechanicsSettings>("events_ui", _mechSettingsName, true);
            MechanicSet set = settings.GetMechanicSetByName(_posyMechSetName);
            List<Nut> nuts = MonoSingleton<FieldAssistant>.Instance.GetChips<Nut>();
            for (int i = 0; i < nuts.Count; i++)
            {
                Slot slot = nuts[i].parentSlot;
                // The Nut is hidden, and a copy of the Posy prefab is parented to, positioned on
                // and inserted into the same slot.
                nuts[i].HideChip();
                Posy item = Instantiate(set.itemPrefab.GetComponent<Posy>(), slot.transform);
                item.name = _posyMechSetName;
                item.transform.position = slot.transform.position;
                slot.Insert(item);
            }
        }
    }

    public override IEnumerator FinishLevel()
    {
        SlotGenerator.GenerationHandler -= OnGenerate;
        return base.FinishLevel();
    }

    public bool OnGenerate(SlotGenerator slotGen)
    {
        // Pre-increment: with _minSpawnCount 9 the count reaches 10 on the tenth call, which
        // spawns a Posy and resets to 0, so one Posy per ten generations; returns true only when
        // it inserted one.
        if (++_currentGenCount > _minSpawnCount)
        {
            _currentGenCount = 0;
            MechanicsSettings settings = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<MechanicsSettings>("events_ui", _mechSettingsName, true);
            MechanicSet set = settings.GetMechanicSetByName(_posyMechSetName);
            Posy item = Instantiate(set.itemPrefab.GetComponent<Posy>(), slotGen.slot.transform);
            item.name = _posyMechSetName;
            slotGen.slot.Insert(item);
            item.transform.position = slotGen.slot.transform.position;
            MonoSingleton<AudioAssistant>.Instance.Shot(item.AudioFXData.AppearClipName);
            return true;
        }
        return false;
    }

    public void OnPosyCollect(Chip chip)
    {
        int points = 10;
        TournamentPoints += points;
        AddFlyChip(points, chip, FlyingElementAnimType.M3ArcWithScale);
    }

    private void AddFlyChip(int points, Chip chip, FlyingElementAnimType flyingElementAnimType)
    {
        MechanicsSettings settings = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<MechanicsSettings>("events_ui", _mechSettingsName, true);
        MechanicSet set = settings.GetMechanicSetByName(chip.MechSetName);
        GameObject collectPrefab = null;
        // Falls back to the session logic's collect item when the chip's mechanic set or its
        // collect prefab is missing.
        if (set && set.collectPrefab)
        {
            collectPrefab = Instantiate(set.collectPrefab);
        }
        if (collectPrefab == null)
        {
            collectPrefab = SessionAssistant.logic.GetCollectItem(chip.transform);
        }
        TournamentPointsInMatch3DialogPart pointsDialog = ManagerLocator.Get<IDialogManager>().GetDialogByName<TournamentPointsInMatch3DialogPart>("TournamentPointsInMatch3DialogPart");
        pointsDialog.PlayTournamentChipAnim(points, collectPrefab, chip.transform.position, flyingElementAnimType);
    }

    public override void OnLevelWasFinished(LevelFinishData levelFinishData)
    {
        PostTPoints();
    }

    private void PostTPoints()
    {
        int tPointsCount = TournamentPoints;
        // Scores are added only when positive, but the game window is told the count even when it
        // is zero.
        if (_tournamentEventItem != null && tPointsCount > 0)
        {
            _tournamentEventItem.AddScores(tPointsCount);
        }
        UIGameWindow gameW = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        if (gameW != null)
        {
            gameW.SetAddedTPointsCount(tPointsCount);
        }
    }
}
