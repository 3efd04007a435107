/*
 * Match-3 part of the Halloween event, enabled only when a goal is chosen. StartLevel resets the
 * level's points, loads the event mechanics settings from an asset bundle and reloads field
 * content. On FUE levels it places event elements on fixed slots; other levels get them at random
 * once the start field processes finish. Each collected HalloweenElement adds points and a flying
 * chip, and the total is saved when the level ends.
 */
using System.Collections;
using Assets.Scripts.Cutscene;
using Core.InputModule;
using Match3Engine;
using UnityEngine;

[NodeGroup("Halloween")]
public class HalloweenMatch3TaskLogic : Match3TaskLogicEventPart, IMatch3ColorChipHandler
{
	private const string HALLOWEEN_POINTS_IN_MATCH3_DIALOG_PART = "HalloweenPointsInMatch3DialogPart";
	[SerializeField]
	private int _pointsByCollectedItem = 1;

	[SerializeField]
	private string _mechSettingsBundleName;

	[SerializeField]
	private string _mechSettingsName;

	[SerializeField]
	private string _mechSetName;

	[SerializeField]
	private MinMaxValueInt _changeTilesCount;

	[SerializeField]
	private int fueLevelElementColorId;

	[SerializeField]
	private FUELevel[] _fueLevels;

	private HalloweenEventItem _eventItem;

	public int Points { get; private set; }

	public override void OnInit()
	{
		_eventItem = this.EventItem as HalloweenEventItem;
	}

	public override void StartLevel()
	{
		// Reset first so that both the save at level end and the goal reward dialog see only this
		// level's points.
		Points = 0;
		var dialog = ManagerLocator.Get<IDialogManager>().
			GetDialogByName<BasePointsInMatch3DialogPart>(HALLOWEEN_POINTS_IN_MATCH3_DIALOG_PART);
		if (dialog != null)
		{
			dialog.SetTPointsCount(Points);
		}

		MechanicsSettings mechanicsSettings = MonoSingleton<AssetBundlesLoader>
			.Instance
			.GetBundleAssetByName<MechanicsSettings>(_mechSettingsBundleName, _mechSettingsName);

		// Without the settings the method stops before field content is cleared and refreshed.
		if (mechanicsSettings != null)
		{
			GameManager.Match3Module.AddEventMechanicsSO(mechanicsSettings);
		}
		else
		{
			return;
		}

		GameManager.Match3Module.ContentManager.ClearContent();
		GameManager.Match3Module.ContentManager.UpdateContent(LevelLoadController.Match3Type);

		if (LevelLoadController.Match3Type == Match3Type.FUE)
		{
			FUELevel fueLevel = GetFueLevel(_eventItem.goalId);
			// Only the FUE level whose number matches the entry for the current goal gets fixed
			// placements.
			if (fueLevel == null || fueLevel.levelNum != MonoSingleton<LevelLoadController>.Instance.currLevelData.fieldData.LevelNumber)
			{
				return;
			}

			MechanicSet eloSet = mechanicsSettings.GetMechanicSetByName(_mechSetName);
			Match3Field field = GameManager.Match3Module.FieldManager.Match3Field;
			int itemId = _eventItem.goalId;
			int colorId = fueLevelElementColorId;
			for (int j = 0; j < fueLevel.fueLevelSettings.Length; j++)
			{
				Slot sl = field.GetSlot(fueLevel.fueLevelSettings[j].x, fueLevel.fueLevelSettings[j].y);
				if (sl == null)
				{
					continue;
				}

				// The normal chip leaves its slot before the event item goes in.
				if (sl.GetChild<Berry>()!=null)
				{
					sl.GetChild<Berry>().HideChip();
				}

				GetNewHalloweenElement(eloSet.itemPrefab.GetComponent<HalloweenElement>(), itemId, colorId, sl);
			}
		}
	}

	public override IEnumerator OnStartFieldProcessesFinished()
	{
		if (LevelLoadController.Match3Type != Match3Type.FUE)
		{
			SetHalloweenElementsOnField();
		}

		yield break;
	}

	private void SetHalloweenElementsOnField()
	{
		MechanicsSettings mechanicsSettings = MonoSingleton<AssetBundlesLoader>
			.Instance
			.GetBundleAssetByName<MechanicsSettings>(_mechSettingsBundleName, _mechSettingsName);
		if (mechanicsSettings == null)
		{
			return;
		}
		MechanicSet eloSet = mechanicsSettings.GetMechanicSetByName(_mechSetName);
		Match3Field field = GameManager.Match3Module.FieldManager.Match3Field;
		var allowedSlots = new System.Collections.Generic.List<Slot>();
		MonoSingleton<FieldAssistant>.Instance.GetSlotlist(GameManager.Match3Module.FieldManager.Match3Field.allSlots, AllowedChipPredicate, ref allowedSlots);
		int tilesCount = _changeTilesCount.GetRandom();
		// Capped by the number of candidates: a drawn count of 4 with 2 allowed slots places 2
		// elements.
		int count = Mathf.Min(allowedSlots.Count, tilesCount);
		int itemId = _eventItem.goalId;
		int colorId = ChipSet.GetRandomLizardId();
		Berry berry;
		for (int j = 0; j < count; j++)
		{
			// Removing each picked slot keeps any slot from being chosen twice.
			int index = UnityEngine.Random.Range(0, allowedSlots.Count);
			Slot slot = allowedSlots[index];
			allowedSlots.RemoveAt(index);
			berry = slot.GetChild<Berry>();
			if (berry != null)
			{
				berry.HideChip();
				// Allowed slots hold a Berry, so the element takes that berry's color; the random
				// lizard id is kept only when no berry is found.
				colorId = berry.Id;
			}
			GetNewHalloweenElement(eloSet.itemPrefab.GetComponent<HalloweenElement>(), itemId, colorId, slot);
		}
	}

	private void GetNewHalloweenElement(HalloweenElement origin, int itemId, int colorId, Slot sl)
	{
		HalloweenElement newHalloweenElement = Instantiate(origin, sl.transform);
		newHalloweenElement.name = _mechSetName;
		newHalloweenElement.Initialize(itemId, colorId);
		sl.Insert(newHalloweenElement);
		// Reset after Insert so the element sits at the slot's origin.
		newHalloweenElement.transform.localPosition = Vector3.zero;
	}

	private bool AllowedChipPredicate(Slot slot)
	{
		var chip = slot.GetChild<Berry>();
		// A slot qualifies when it is not waiting for a chip, neither it nor its Berry is
		// replace-locked, and the berry's color is not needed to finish the level target.
		return !slot.waitChip && !slot.LockReplace &&
		       (chip != null && !chip.LockReplace &&
		        !SessionAssistant.logic.IsTileNeedForCompleteTarget(chip.Id));
	}

	public FUELevel GetFueLevel(int goalId)
	{
		for (int i = 0; i < _fueLevels.Length; i++)
		{
			if (_fueLevels[i].goalId == goalId)
			{
				return _fueLevels[i];
			}
		}

		return null;
	}

	public override bool IsEnabled()
	{
		return _eventItem.goalId > 0;
	}

	public void OnColorChipCollect(Chip chip)
	{
		var halloweenElement = chip as HalloweenElement;
		if (halloweenElement != null)
		{
			// Non-Halloween chips raised through the same handler are ignored.
			Points += _pointsByCollectedItem;
			AddFlyChip(_pointsByCollectedItem, chip, FlyingElementAnimType.M3ArcWithScale);
		}
	}

	private void AddFlyChip(int points, Chip chip, FlyingElementAnimType flyingElementAnimType)
	{
		var dialog = ManagerLocator.Get<IDialogManager>().
			GetDialogByName<BasePointsInMatch3DialogPart>(HALLOWEEN_POINTS_IN_MATCH3_DIALOG_PART);
		// With no points dialog found, no fly animation plays, but the points still count.
		if (chip != null && dialog != null)
		{
			GameObject flyChip = SessionAssistant.logic.GetCollectItem(chip.transform);
			flyChip.transform.position = chip.transform.position;
			dialog.PlayChipAnim(flyChip, points);
		}
	}

	public override void OnLevelWasFinished(LevelFinishData levelFinishData)
	{
		// Adds this level's points to the saved balance before the base handling runs.
		_eventItem.AddCollectedPointsToSave(Points);
		base.OnLevelWasFinished(levelFinishData);
	}

	/// <summary>
	/// Fixed placement for one goal: the level number it applies to and the slot coordinates.
	/// </summary>
	[System.Serializable]
	public class FUELevel
	{
		public int goalId;
		public int levelNum;
		public Vector2Int[] fueLevelSettings;
	}
}
