/*
 * Drives a modal window for previewing and confirming skins on either a building or a pet
 * character. Each Open method records the target, its current skin and the callback. It applies
 * any preselected skin as a live preview, then fills a pooled list of clickable UICustomizeElement
 * entries and rebuilds the layout. Clicking a building entry changes the selection and previews it
 * on the building. Accept and decline branch on the stored CustomizationType to buy, unlock,
 * restore or remove, and then end in CloseCustomizeBuildingWindow, which invokes the callback with
 * Accepted and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICustomizeBuildingWindow : UIBaseWindow
{
	/// <summary>
	/// Prefab the pool clones for each skin entry.
	/// </summary>
	public UICustomizeElement customizeBuildingTemplate;

	/// <summary>
	/// Parent that each entry from CreateNewElement is reattached to.
	/// </summary>
	public Transform customizeBuildingsRoot;

	public UIAdvancedLayoutGroup advancedLayoutGroup;

	public UICustomizeBuildingHint hintElement;

	/// <summary>
	/// Passed to the pool together with the template and root when the window is created.
	/// </summary>
	public GameObject elementsPoolContainer;

	/// <summary>
	/// CloseWindow nulls this, so after CloseCustomizeBuildingWindow invokes it, later calls in the
	/// same opening find nothing to call.
	/// </summary>
	private Action<PopupCallbackParameters> _callback;

	/// <summary>
	/// Building being customized; every building branch of accept, decline, click and close
	/// dereferences it.
	/// </summary>
	private Building _targetBuilding;

	private CharacterSystem.BaseCharacter _targetCharacter;

	/// <summary>
	/// Building's skin captured at open time.
	/// </summary>
	private BuildingSkinOption _buildingSkinAfter;

	private string _characterSkinAfter;

	/// <summary>
	/// Currently chosen building skin. FillContainerBuilding compares it by reference to highlight
	/// an entry, and OnAcceptBuilding applies it.
	/// </summary>
	private BuildingSkinOption _buildingSelectedSkin;

	/// <summary>
	/// Skin id compared with each pet entry's Id to highlight its frame.
	/// </summary>
	private string _petSelectedSkin;

	/// <summary>
	/// Entries in creation order. SelectBuildingSkin indexes into it, and OnElementClickBuilding
	/// clears every frame through it, so it must be cleared together with the pool.
	/// </summary>
	private List<UICustomizeElement> _list = new List<UICustomizeElement>();

	private bool _freeCustomization;

	private string _questId;

	private UIPool<UICustomizeElement> _elementsPool;

	/// <summary>
	/// Forwarded to the building's unlock and free-customization calls; null for pet and purchase
	/// openings.
	/// </summary>
	private SourceParameters? _sourceParams;

	/// <summary>
	/// Chooses the branch in accept, decline, click and close; a value outside the enum throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	private CustomizationType _customizationType;

	/// <summary>
	/// Set true by OpenForBuildingPurchase and false by OpenForBuildingsChoose; when true, accept
	/// goes through the shop and close turns the glow off.
	/// </summary>
	private bool _isPreviewPurchase;

	private BuildingCollectionElementBase purchasingBuildingSkin;

	/// <summary>
	/// True when the purchased item is not a character skin, so decline removes the pet that was
	/// created for the preview.
	/// </summary>
	private bool shouldRemoveCharacterOnDecline;

	private AnimalSkinCollectionElement purchasingAnimalSkin;

	/// <summary>
	/// Skin restored by OnDeclinePet; only OpenAnimalPurchase sets it.
	/// </summary>
	private string _characterSkinBefore;

	protected override void CreateWindow()
	{
		base.CreateWindow();
		// The pool is built once when the window is created and reused across openings;
		// ClearElements empties it before each fill.
		_elementsPool = new UIPool<UICustomizeElement>(customizeBuildingTemplate, customizeBuildingsRoot, 3, elementsPoolContainer);
	}

	public override void OpenWindow()
	{
		base.OpenWindow();
		// Hides the main game HUD, through the GameUI window, every time this window opens.
		HideUI();
		if ((bool)hintElement)
		{
			hintElement.HideHint();
		}
	}

	public override void CloseWindow()
	{
		_callback = null;
		base.CloseWindow();
	}

	public override void TryCloseWindowByEscapeButton()
	{
		OnDeclineButtonClick();
	}

	/// <summary>
	/// Opens the picker for a placed building. A given selectedSkinOverride becomes the selection
	/// and is previewed at once; otherwise the current skin is selected. A non-null values replaces
	/// the building's whole SkinOptions dictionary as the source of entries.
	/// </summary>
	public void OpenForBuildingsChoose(Building building, Action<PopupCallbackParameters> callback, bool freeCustomization = false, string questId = null, BuildingSkinOption selectedSkinOverride = null, IEnumerable<BuildingSkinOption> values = null, SourceParameters? sourceParams = null)
	{
		OpenWindow();
		_isPreviewPurchase = false;
		_customizationType = CustomizationType.Building;
		_callback = callback;
		_targetBuilding = building;
		_buildingSkinAfter = _targetBuilding.GetCurrentBuildingSkin();
		_sourceParams = sourceParams;
		if (selectedSkinOverride != null)
		{
			_buildingSelectedSkin = selectedSkinOverride;
			_targetBuilding.UpdateGameObjectSkin(selectedSkinOverride.Name, BuildingTransitionType.PreviewCustomization);
		}
		else
		{
			_buildingSelectedSkin = _targetBuilding.GetCurrentBuildingSkin();
		}
		_freeCustomization = freeCustomization;
		_questId = questId;
		Dictionary<string, BuildingSkinOption> skinOptions = _targetBuilding.SkinOptions;
		// Clearing must come before filling, because CreateNewElement appends to _list and
		// SelectBuildingSkin relies on indices starting at zero.
		ClearElements();
		IEnumerable<BuildingSkinOption> enumerable = values ?? skinOptions.Values;
		FillContainerBuilding(enumerable, freeCustomization);
		// Rebuilt after the fill so the newly parented entries are arranged.
		advancedLayoutGroup.RebuildLayout();
	}

	private static void HideUI()
	{
		UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").HideHUD(UIAnimationMode.Default);
	}

	/// <summary>
	/// Previews a single shop lot on its building: turns on the building glow, previews the lot's
	/// skin and shows exactly one entry. It resets the free, quest and source state left over from
	/// an earlier opening.
	/// </summary>
	public void OpenForBuildingPurchase(Action<PopupCallbackParameters> callback, BuildingCollectionElementBase lot)
	{
		OpenWindow();
		_isPreviewPurchase = true;
		_freeCustomization = false;
		_questId = null;
		_customizationType = CustomizationType.Building;
		_callback = callback;
		_sourceParams = null;
		_targetBuilding = lot.Building;
		_targetBuilding.SetGlowingEnabled(true);
		_buildingSkinAfter = _targetBuilding.GetCurrentBuildingSkin();
		_buildingSelectedSkin = lot.GetBuildingSkinOption();
		purchasingBuildingSkin = lot;
		_targetBuilding.UpdateGameObjectSkin(_buildingSelectedSkin.Name, BuildingTransitionType.PreviewCustomization);
		ClearElements();
		UICustomizeElement uICustomizeElement = CreateNewElement();
		uICustomizeElement.SetBuildingSkinPreviewPurchase(_buildingSelectedSkin, lot);
		advancedLayoutGroup.RebuildLayout();
	}

	/// <summary>
	/// Lists the skins MagicBox reports as unlocked for this pet's element name, unless values
	/// supplies the list instead.
	/// </summary>
	public void OpenAnimalChoose(AnimalSkinCollectionElement petElement, Action<PopupCallbackParameters> callback, bool freeCustomization = false, string questId = null, AnimalSkinCollectionElement selectedSkinOverride = null, List<AnimalSkinCollectionElement> values = null)
	{
		OpenWindow();
		_customizationType = CustomizationType.Pet;
		_callback = callback;
		_targetCharacter = petElement.Character;
		_sourceParams = null;
		_characterSkinAfter = _targetCharacter.GetCurrentCharacterSkin();
		if (selectedSkinOverride != null)
		{
			_petSelectedSkin = selectedSkinOverride.Id;
			_targetCharacter.SetCharacterSkin(selectedSkinOverride.Id);
		}
		else
		{
			_petSelectedSkin = _targetCharacter.GetCurrentCharacterSkin();
		}
		_freeCustomization = freeCustomization;
		_questId = questId;
		List<AnimalSkinCollectionElement> list = MonoSingleton<GameController>.Instance.MagicBox.GetUnlockedSkins(petElement.ElementName).ToList();
		ClearElements();
		List<AnimalSkinCollectionElement> skinOptions = values ?? list;
		FillContainerPet(skinOptions, freeCustomization);
		advancedLayoutGroup.RebuildLayout();
	}

	/// <summary>
	/// Previews a pet skin before buying it. A CharacterSkin item uses its existing character. Any
	/// other item first has its pet character created and is flagged for removal on decline. The AI
	/// is disabled for the preview, and the current skin is saved into _characterSkinBefore before
	/// the new skin is applied.
	/// </summary>
	public void OpenAnimalPurchase(Action<PopupCallbackParameters> callback, AnimalSkinCollectionElement skinToPurchase, bool freeCustomization = false, string questId = null)
	{
		OpenWindow();
		_customizationType = CustomizationType.Pet;
		_callback = callback;
		purchasingAnimalSkin = skinToPurchase;
		bool flag = skinToPurchase.shopElementType == ShopElementType.CharacterSkin;
		shouldRemoveCharacterOnDecline = !flag;
		if (flag)
		{
			_targetCharacter = skinToPurchase.Character;
		}
		else
		{
			MonoSingleton<GameController>.Instance.MyPets.CreatePetCharacter((AnimalCollectionElement)(object)skinToPurchase, true);
			_targetCharacter = skinToPurchase.Character;
		}
		_targetCharacter.CharacterAI.Enable(false, true);
		_targetCharacter.MovementController.SetDirection(0);
		skinToPurchase.EnableObject();
		_targetCharacter = skinToPurchase.Character;
		_characterSkinBefore = _targetCharacter.GetCurrentCharacterSkin();
		// The element is unlocked silently so its skin can be shown; OnDeclinePet sets Locked back
		// to true.
		skinToPurchase.UnlockElementSilent();
		_targetCharacter.SetCharacterSkin(skinToPurchase.SkinId);
		_sourceParams = null;
		_characterSkinAfter = skinToPurchase.SkinId;
		_freeCustomization = freeCustomization;
		_questId = questId;
		ClearElements();
		List<AnimalSkinCollectionElement> list = new List<AnimalSkinCollectionElement>();
		list.Add(skinToPurchase);
		FillContainerPet(list, freeCustomization);
		advancedLayoutGroup.RebuildLayout();
	}

	/// <summary>
	/// A normal building choice goes through OnAcceptBuilding. A building purchase preview, and
	/// every pet opening, must first pass the shop unlock; if that fails the method returns early,
	/// leaving the window open and the preview in place.
	/// </summary>
	public void OnAcceptButtonClick()
	{
		switch (_customizationType)
		{
		case CustomizationType.Building:
			if (!_isPreviewPurchase)
			{
				OnAcceptBuilding();
			}
			else if (!ApprovePurchase(purchasingBuildingSkin))
			{
				return;
			}
			break;
		case CustomizationType.Pet:
			if (!ApprovePurchase(purchasingAnimalSkin))
			{
				return;
			}
			OnAcceptPet();
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		CloseCustomizeBuildingWindow();
	}

	/// <summary>
	/// Result of the shop's attempt to unlock the element from customization; false keeps the
	/// window open.
	/// </summary>
	private bool ApprovePurchase(ShopElement collectionElement)
	{
		return MonoSingleton<GameController>.Instance.MyShop.TryUnlockElementFromCustomization(collectionElement);
	}

	private void OnAcceptPet()
	{
		purchasingAnimalSkin.Locked = false;
	}

	/// <summary>
	/// With free customization, the chosen skin is applied through GetFreeCustomization and the
	/// window closes. Otherwise a skin that is neither purchased nor marked not purchasable is
	/// unlocked through the building. If that unlock fails, the building reverts to its current
	/// skin and the bank popup opens on its offers tab, labelled with building name and skin name,
	/// e.g. "Barn" and "Red" give "Barn_Red". TryUpdateCustomization is then called with the
	/// selected skin.
	/// </summary>
	private void OnAcceptBuilding()
	{
		if (_freeCustomization)
		{
			_targetBuilding.GetFreeCustomization(_buildingSelectedSkin, _sourceParams);
			CloseCustomizeBuildingWindow();
			return;
		}
		if (!_buildingSelectedSkin.Purchased && !_buildingSelectedSkin.NotPurchasable && !_targetBuilding.UnlockCustomiazation(_buildingSelectedSkin, _sourceParams))
		{
			_targetBuilding.UpdateGameObjectCurrentSkin(BuildingTransitionType.None);
			UIBankPopup window = UIMainController.Instance.GetWindow<UIBankPopup>("BankPopup");
			window.OpenPopup(delegate
			{
			});
			window.OnOffersTabClick();
			window.SetSource("default", "customization", _targetBuilding.buildingName + "_" + _buildingSelectedSkin.Name);
		}
		if (!_targetBuilding.TryUpdateCustomization(_buildingSelectedSkin))
		{
		}
		CloseCustomizeBuildingWindow();
	}

	public void OnDeclineButtonClick()
	{
		switch (_customizationType)
		{
		case CustomizationType.Building:
			OnDeclineBuilding();
			break;
		case CustomizationType.Pet:
			OnDeclinePet();
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		CloseCustomizeBuildingWindow();
	}

	/// <summary>
	/// Restores the skin saved by OpenAnimalPurchase, re-enables the AI disabled there and re-locks
	/// the item. A pet created only for the preview is disabled and removed from the scene by its
	/// element name.
	/// </summary>
	private void OnDeclinePet()
	{
		Debug.LogError("todo");
		_targetCharacter.SetCharacterSkin(_characterSkinBefore);
		EnableCharacterAI();
		purchasingAnimalSkin.Locked = true;
		if (shouldRemoveCharacterOnDecline)
		{
			AnimalCollectionElement animalCollectionElement = MonoSingleton<GameController>.Instance.MagicBox.GetPetAnimalByName(purchasingAnimalSkin.ElementName);
			animalCollectionElement.DisableObject();
			MonoSingleton<GameController>.Instance.Characters.RemoveCharacterFromScene(animalCollectionElement.ElementName);
		}
		else
		{
			_targetCharacter.SetCharacterSkin(_characterSkinBefore);
		}
	}

	private void EnableCharacterAI()
	{
		_targetCharacter.CharacterAI.Enable(true, true);
	}

	/// <summary>
	/// Under free customization, declining still grants a skin: the building's default customize
	/// skin. Otherwise the preview is undone by reapplying the current skin with no transition.
	/// </summary>
	private void OnDeclineBuilding()
	{
		if (_freeCustomization)
		{
			_targetBuilding.GetFreeCustomization(_targetBuilding.GetDefaultCustomizeSkin(), _sourceParams);
		}
		else
		{
			_targetBuilding.UpdateGameObjectCurrentSkin(BuildingTransitionType.None);
		}
	}

	/// <summary>
	/// Acts as a click on the entry at index, in fill order; an index outside _list throws.
	/// </summary>
	public void SelectBuildingSkin(int index)
	{
		OnElementClick(_list[index]);
	}

	private void ClearElements()
	{
		_elementsPool.DestroyAll();
		_list.Clear();
	}

	/// <summary>
	/// Creates one entry per skin, highlights the one whose Id equals _petSelectedSkin and leaves
	/// every entry unlocked.
	/// </summary>
	private void FillContainerPet(List<AnimalSkinCollectionElement> skinOptions, bool freeCustomization)
	{
		foreach (AnimalSkinCollectionElement skinOption in skinOptions)
		{
			UICustomizeElement uICustomizeElement = CreateNewElement();
			ShopElement shopElementById = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(skinOption.Id);
			uICustomizeElement.SetPetSkin(skinOption, shopElementById);
			if (skinOption.Id == _petSelectedSkin)
			{
				uICustomizeElement.SetFrameEnabled(true);
			}
			uICustomizeElement.SetLocked(false);
		}
	}

	/// <summary>
	/// Skips the shop lookup for non-purchasable skins. An entry is locked only when its skin is
	/// not purchasable and not yet purchased: NotPurchasable true with Purchased false is locked,
	/// while NotPurchasable true with Purchased true stays selectable.
	/// </summary>
	private void FillContainerBuilding(IEnumerable<BuildingSkinOption> skinOptions, bool freeCustomization)
	{
		foreach (BuildingSkinOption skinOption in skinOptions)
		{
			UICustomizeElement uICustomizeElement = CreateNewElement();
			ShopElement element = null;
			if (!skinOption.NotPurchasable)
			{
				element = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementForBuildingSkin(_targetBuilding.buildingName, skinOption.Name);
			}
			bool flag = skinOption.NotPurchasable && !skinOption.Purchased;
			uICustomizeElement.SetBuildingSkin(skinOption, freeCustomization, flag);
			if (skinOption == _buildingSelectedSkin)
			{
				uICustomizeElement.SetFrameEnabled(true);
			}
			uICustomizeElement.SetLocked(flag);
		}
	}

	private UICustomizeElement CreateNewElement()
	{
		UICustomizeElement newElement = _elementsPool.Get(true);
		newElement.transform.SetParent(customizeBuildingsRoot, false);
		// Removing listeners first stops a reused pooled entry from also firing handlers bound in
		// an earlier fill; the closure captures this entry.
		newElement.button.onClick.RemoveAllListeners();
		newElement.button.onClick.AddListener(delegate
		{
			OnElementClick(newElement);
		});
		_list.Add(newElement);
		return newElement;
	}

	private void OnElementClick(UICustomizeElement element)
	{
		switch (_customizationType)
		{
		case CustomizationType.Building:
			OnElementClickBuilding(element);
			break;
		case CustomizationType.Pet:
			OnElementClickPet(element);
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
	}

	private void OnElementClickPet(UICustomizeElement element)
	{
		Debug.LogError("todo");
	}

	/// <summary>
	/// Locked entries ignore clicks. Otherwise the hint is shown, the highlight moves so that only
	/// this entry has it, and its skin becomes the selection and is previewed on the building.
	/// </summary>
	private void OnElementClickBuilding(UICustomizeElement element)
	{
		if (!element.IsLocked())
		{
			if ((bool)hintElement)
			{
				hintElement.ShowHint(element, _freeCustomization);
			}
			foreach (UICustomizeElement item in _list)
			{
				item.SetFrameEnabled(false);
			}
			element.SetFrameEnabled(true);
			_buildingSelectedSkin = element.buildingSkinOption;
			_targetBuilding.UpdateGameObjectSkin(element.buildingSkinOption.Name, BuildingTransitionType.PreviewCustomization);
		}
	}

	/// <summary>
	/// The glow goes off only for purchase previews, and pet openings also run TrackPetCustomized.
	/// The callback runs before CloseWindow because CloseWindow nulls it.
	/// </summary>
	private void CloseCustomizeBuildingWindow()
	{
		if (_isPreviewPurchase)
		{
			_targetBuilding.SetGlowingEnabled(false);
		}
		switch (_customizationType)
		{
		case CustomizationType.Building:
			break;
		case CustomizationType.Pet:
			TrackPetCustomized();
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		if (_callback != null)
		{
			_callback(new PopupCallbackParameters
			{
				CallbackType = PopupCallbackType.Accepted
			});
		}
		CloseWindow();
	}

	private void TrackPetCustomized()
	{
		Debug.LogError("todo");
	}

	/// <summary>
	/// Set by each Open method; picks building or pet behaviour.
	/// </summary>
	private enum CustomizationType
	{
		Building,
		Pet
	}
}
