/*
 * Previews a shop skin on the real building or character in the scene. OnOpen reads the offer and
 * shop element data from its parameters, focuses the camera on the target, applies the preview
 * skin in the focus callback, and records the state to restore. Close restores that skin and
 * state. Dialogue bubbles are hidden while the preview is open, and with no shop element data the
 * dialog closes at once.
 */
using System.Linq;
using UnityEngine;

public class MultiOfferPreviewDialog : BaseDialogEventDialog<MultiOfferEventItem>
{
    private CharacterSystem.BaseCharacter _character;
    private Building _building;

    private UIShopElementData _data;
    private string _skinId;

    private string _initialSkin;
    private Building.State _initialState;

    protected override void OnOpen(object[] param)
    {
		// The event item is read only when exactly one parameter is passed; shop data needs at
		// least two.
		if (param.Length == 1 && param[0] as MultiOfferEventItem != null)
        {
            _specialEvent = (MultiOfferEventItem) param[0];
        }

        if (param.Length > 1 && param[1] as UIShopElementData != null)
        {
            _data = (UIShopElementData) param[1];
            _skinId = _data.SkinId;
        }

        if (_data != null)
        {
            if (_data.shopElementType == ShopElementType.Building ||
                _data.shopElementType == ShopElementType.BuildingSkin)
            {
                // Buildings and building skins are looked up by element name; every other element
                // type is treated as a character.
                _building = MonoSingleton<GameController>.Instance.Locations.GetBuildingByName(_data.elementName);

                FocusCamera(GetPosition(_building, _skinId),
                    () => { SetBuildingSkin(_building.Object); });
            }
            else
            {
                // Characters are resolved through CharacterSkinCustomization, which returns an
                // existing character or creates one.
                var shopElement = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementBySaveId(_data.SaveId);
                var cs = new CharacterSkinCustomization(shopElement);
                _character = cs.GetOrCreateCharacter();

                FocusCamera(GetPosition(_character), () => { SetCharacterSkin(_character); });
            }

            // Records the current skin, plus the state for a building, so Close can put it back.
            SaveInitialState();
            
            UIDialogueBubbleController.CanShow = false;
        }
        else
        {
            CloseImmideatly();
        }
    }

    public override void Close()
    {
        base.Close();

        // Restores the target after the base close and re-enables dialogue bubbles.
        SetInitialState();

        UIDialogueBubbleController.CanShow = true;
    }

    /// <summary>
    /// For a building both skin and state are saved; for a character only the active skin name is
    /// saved.
    /// </summary>
    private void SaveInitialState()
    {
        if (_building != null)
        {
            _initialSkin = _building.CurrentSkin;
            _initialState = _building.CurrentState;
        }
        else
        {
            _initialSkin = _character.GetActiveSkinName();
        }
    }

    private void SetInitialState()
    {
        if (_building != null)
        {
            _building.SetInitialState(_initialState);
            _building.Object.UpdateSkin(_initialSkin, BuildingTransitionType.None);
        }
        else
        {
            _character.SetCharacterSkinPreview(_initialSkin);
        }
    }

    private void SetBuildingSkin(BuildingGameObject building)
    {
        building.UpdateSkin(_skinId, BuildingTransitionType.None);
    }

    private void SetCharacterSkin(CharacterSystem.BaseCharacter character)
    {
        character.SetCharacterSkinPreview(_skinId);
    }

    /// <summary>
    /// After the focus completes, the camera zooms to the scene's default zoom before onComplete
    /// runs.
    /// </summary>
    private void FocusCamera(Vector3 position, System.Action onComplete = null)
    {
        MonoSingleton<GameController>.Instance.GetMainCamera().FocusOnTarget(position,
            () =>
            {
                MonoSingleton<GameController>.Instance.GetMainCamera().ZoomCameraByQuest(
                    ResourceManager.GetSceneSettings().defaultCameraZoom);
                onComplete.SafeCall();
            });
    }

    /// <summary>
    /// Uses iconAttachPoint when it is set. Otherwise it uses the skin child whose name equals
    /// skinId, and First throws if none matches. Under oldSystem, y moves to z: (4,7,0) becomes
    /// (4,0,7).
    /// </summary>
    private Vector3 GetPosition(Building building, string skinId)
    {
        var transform = building.Object.iconAttachPoint;

        var pos = transform == null
            ? building.Object.buildingSkins.First(x => x.name == skinId).transform.position
            : transform.transform.position;

        return !ResourceManager.GetSceneSettings().oldSystem
            ? new Vector3(pos.x, pos.y)
            : new Vector3(pos.x, 0, pos.y);
    }

    /// <summary>
    /// Applies the same axis mapping as the building overload to the character position.
    /// </summary>
    public Vector3 GetPosition(CharacterSystem.BaseCharacter character)
    {
        var pos = character.GetPosition();
        return !ResourceManager.GetSceneSettings().oldSystem ? new Vector3(pos.x, pos.y) : new Vector3(pos.x, 0, pos.y);
    }
}
