/*
 * Opens a challenge event dialog. It points the level loader at the event's match-3 level,
 * registers that level's mechanics asset, and hides the game HUD while the dialog is open. Close
 * shows the HUD again, and LoadMatch3 shows the match-3 start window and then closes the dialog.
 */
using Match3Engine;
using UnityEngine;
using Assets.Scripts.Core;

public class ChallengeDialog : SpecialEventDialog
{
    SpecialEventItem Item;
    [SerializeField] ChristmasUIController _uiController;
    [SerializeField] Events Event;
    LevelEventPart _levelEventPart;



    public int TestFiedlForREsetData;
    protected override void OnOpen(params object[] param)
    {
        // The cast item has to convert to true. Otherwise none of the setup runs, including the
        // base OnOpen.
        if (param.Length > 0 && (SpecialEventItem)param[0])
        {
            base.OnOpen(param);
            Item = (SpecialEventItem)param[0];
            AdditionalMatch3Data m3data = Item.GetPart<LevelEventPart>().match3Data;
            InitEvent(m3data);
            _uiController.InitView(Item);
            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").HideHUD(UIAnimationMode.Default);
        }
    }

    private void InitEvent(AdditionalMatch3Data m3data)
    {
        _levelEventPart = Item.GetPart<LevelEventPart>();
        var metaController = GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(Match3Engine.Match3Type.Event);
        // The level data is resolved through the Event-type match-3 controller, using the type and
        // promo type stored on the event's level part.
        AdditionalMatch3Data data = metaController.GetMatch3Data(_levelEventPart.match3Data.type, _levelEventPart.match3Data.promoType);

        // These static loader settings decide which level starts next, so they must be set before
        // LoadMatch3 runs.
        LevelLoadController.Match3Type = data.type;
        LevelLoadController.PromoType = data.promoType;
        LevelLoadController.CurrentLevel = data.level;

        MechanicsSettings mechanicsSettings = 
            MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<MechanicsSettings>("events_ui", _levelEventPart.mechanicsSettingsSO, true);
        GameManager.Match3Module.AddEventMechanicsSO(mechanicsSettings);

        // This is invoked only after the level settings and mechanics are in place.
        Event.OnMainLogicInit.Invoke();
    }

    public override void Close()
    {
        // This restores the HUD that OnOpen hid.
        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowHUD(false);
        _uiController.SetShine(false);
        base.Close();
    }

    public void LoadMatch3()
    {
        GameManager.Match3Module.CurrentMatch3Getter.ShowStartWindow();
        OnStartLevel();
    }

    [ContextMenu("OnCheat")]
    public void OnCheat()
    {
        // This resets the current level, the saved match-3 data and the last gift level to the
        // serialized test value.
        LevelLoadController.CurrentLevel = TestFiedlForREsetData;
        MonoSingleton<StorageController>.Instance.SavesData.Match3Block.CleanMatch3Data();
        Item.GetPart<RewardPart>().LastLevelGift = TestFiedlForREsetData;
    }
}
