/*
 * Popup for a level-based special event. Each UpdateElements call reads the event item's level
 * part and resolves the event match-3 data for its type and promo type. It writes that type, promo
 * type and level into LevelLoadController. It then registers the part's mechanics settings from
 * the events bundle and fires the event's init hook. LoadMatch3 opens the match-3 start window,
 * and closing hides the HUD before the base close.
 */
using Assets.Scripts.Core;
using Match3Engine;
using UnityEngine;

public class UILevelsEventPopup : UISpecialEventPopup
{
	[SerializeField]
	private UIRouletteReward _gifts;

	[SerializeField]
	private SpecialEventItem Item;

	[SerializeField]
	private Events Event;

	private LevelEventPart _levelEventPart;

	public int TestFiedlForREsetData;

	public override void UpdateElements()
	{
		base.UpdateElements();
		InitEvent();
	}

	private void InitEvent()
	{
		_levelEventPart = Item.GetPart<LevelEventPart>();
		AdditionalMatch3Data match3Data = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Event).GetMatch3Data(_levelEventPart.match3Data.type, _levelEventPart.match3Data.promoType);
		LevelLoadController.Match3Type = match3Data.type;
		LevelLoadController.PromoType = match3Data.promoType;
		LevelLoadController.CurrentLevel = match3Data.level;
		MechanicsSettings bundleAssetByName = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<MechanicsSettings>("events_ui", _levelEventPart.mechanicsSettingsSO, true);
		GameManager.Match3Module.AddEventMechanicsSO(bundleAssetByName);
		Event.OnMainLogicInit.Invoke();
	}

	public override void CloseWindow()
	{
		ClosePopUp();
		base.CloseWindow();
	}

	public void ClosePopUp()
	{
		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowHUD(false);
	}

	public void LoadMatch3()
	{
		GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow();
	}

	[ContextMenu("OnCheat")]
	public void OnCheat()
	{
		// Editor context-menu action: sets both the current level and the last level gift to the
		// test field and clears saved match-3 data.
		LevelLoadController.CurrentLevel = TestFiedlForREsetData;
		MonoSingleton<StorageController>.Instance.SavesData.Match3Block.CleanMatch3Data();
		Item.GetPart<RewardPart>().LastLevelGift = TestFiedlForREsetData;
	}
}
