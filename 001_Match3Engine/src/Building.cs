/*
 * A building of the garden, found by its name. A quest with a timer builds it: the building is under
 * construction until the quest's timer runs out (or is skipped), then it waits for the player's tap,
 * and the tap finishes it and completes the quest. Otherwise a tap plays its click animation. Its
 * skin objects show the state it is in. Its current skin is a step of its progress (a cutscene or a
 * reward moves it on, and the building is then built) or, once it is customizable, one of its skin
 * options: given for free, or chosen among those the player owns or that are never sold. A skin can
 * be shown as a preview without becoming the current one. Its state, skin and owned skins are saved
 * at each lasting change.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Quests;
using UnityEngine;

public class Building : MonoBehaviour
{
	public enum State
	{
		Default,
		Building,
		WaitingForButton,
		Built
	}

	public string buildingName;

	[SerializeField]
	private int _saveId;

	[SerializeField]
	private List<BuildingSkinOption> _skinOptions = new List<BuildingSkinOption>();

	[SerializeField]
	private string _defaultCustomizeSkinId;

	[SerializeField]
	private bool _customizable;

	private Dictionary<string, BuildingSkinOption> _skinOptionsById;

	public State CurrentState { get; private set; }

	public string CurrentSkin { get; private set; }

	public int SaveId
	{
		get { return _saveId; }
	}

	/// <summary>
	/// The skin options by id.
	/// </summary>
	public Dictionary<string, BuildingSkinOption> SkinOptions
	{
		get
		{
			if (_skinOptionsById == null)
			{
				_skinOptionsById = new Dictionary<string, BuildingSkinOption>();
				foreach (BuildingSkinOption option in _skinOptions)
				{
					if (option != null && !string.IsNullOrEmpty(option.Id) && !_skinOptionsById.ContainsKey(option.Id))
					{
						_skinOptionsById.Add(option.Id, option);
					}
				}
			}
			return _skinOptionsById;
		}
	}

	/// <summary>
	/// The object that shows it.
	/// </summary>
	public BuildingGameObject Object
	{
		get { return GetComponentInChildren<BuildingGameObject>(true); }
	}

	/// <summary>
	/// The quest that builds it, while it is built.
	/// </summary>
	public Quest Parent { get; private set; }

	public void StartTimedBuild(Quest quest)
	{
		Parent = quest;
		SetState(State.Building);
		Save();
	}

	/// <summary>
	/// The building's timer is over, run out or skipped: it waits for the player's tap.
	/// </summary>
	public void BuildTimerTimeout(bool skipped)
	{
		SetState(State.WaitingForButton);
		Save();
	}

	public void OnBuildingClick()
	{
		if (CurrentState == State.WaitingForButton)
		{
			Quest quest = Parent;
			Parent = null;
			SetState(State.Built);
			Save();
			if (quest != null)
			{
				quest.Complete();
			}
			return;
		}
		BuildingAnimation clickAnimation = GetComponentInChildren<BuildingAnimation>();
		if (clickAnimation != null)
		{
			clickAnimation.AnimateClick();
		}
	}

	/// <summary>
	/// Whether the building glows (while its skin is on sale in the customisation window).
	/// </summary>
	public bool Glowing { get; private set; }

	public void SetGlowingEnabled(bool enabled)
	{
		Glowing = enabled;
	}

	/// <summary>
	/// Takes the building back to its first state: not customizable, not built.
	/// </summary>
	public void SetDefault()
	{
		_customizable = false;
		SetState(State.Default);
		Save();
	}

	/// <summary>
	/// Buys the skin with its lot's coins (MyShopController); false where it has no lot or the coins
	/// fall short.
	/// </summary>
	public bool UnlockCustomiazation(BuildingSkinOption skin, SourceParameters? sourceParams = null)
	{
		ShopElement lot = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementForBuildingSkin(buildingName, skin.Name);
		if (lot == null || !MonoSingleton<GameController>.Instance.MyShop.HasEnoughtMoney(lot))
		{
			return false;
		}
		MonoSingleton<GameController>.Instance.MyShop.BuyByCoins(lot);
		MonoSingleton<GameController>.Instance.MyShop.UnlockElement(lot);
		skin.Purchased = true;
		return true;
	}

	public bool IsDefaultState()
	{
		return CurrentState == State.Default;
	}

	public bool IsBuilt()
	{
		return CurrentState == State.Built;
	}

	public void SetInitialState(State state)
	{
		SetState(state);
	}

	/// <summary>
	/// Moves the building on to the skin of a step of its progress; it is then built.
	/// </summary>
	public void StepProgress(string skinName)
	{
		string prevSkin = CurrentSkin;
		CurrentSkin = skinName;
		SetState(State.Built);
		UpdateObjectSkin(skinName, BuildingTransitionType.Progress, prevSkin);
		Save();
	}

	public bool IsCustomizable()
	{
		return _customizable;
	}

	/// <summary>
	/// Makes the building customizable, showing the named skin if one is given.
	/// </summary>
	public void MakeCustomizeable(string skinName = null)
	{
		_customizable = true;
		if (string.IsNullOrEmpty(skinName))
		{
			return;
		}
		string prevSkin = CurrentSkin;
		CurrentSkin = skinName;
		UpdateObjectSkin(skinName, BuildingTransitionType.MakeCustomizable, prevSkin);
	}

	public BuildingSkinOption GetBuildingSkinOptionById(string id)
	{
		BuildingSkinOption option;
		return !string.IsNullOrEmpty(id) && SkinOptions.TryGetValue(id, out option) ? option : null;
	}

	public BuildingSkinOption GetCurrentBuildingSkin()
	{
		return SkinOptions.Values.FirstOrDefault(x => x.Name == CurrentSkin);
	}

	/// <summary>
	/// The skin it wears when it becomes customizable: the one set for that, else its first option.
	/// </summary>
	public BuildingSkinOption GetDefaultCustomizeSkin()
	{
		return GetBuildingSkinOptionById(_defaultCustomizeSkinId) ?? SkinOptions.Values.FirstOrDefault();
	}

	/// <summary>
	/// The player gets the skin for nothing and the building wears it.
	/// </summary>
	public void GetFreeCustomization(BuildingSkinOption skin, SourceParameters? sourceParams = null)
	{
		if (skin == null)
		{
			return;
		}
		skin.Purchased = true;
		string prevSkin = CurrentSkin;
		CurrentSkin = skin.Name;
		UpdateObjectSkin(skin.Name, BuildingTransitionType.FreeCustomization, prevSkin);
		Save();
	}

	/// <summary>
	/// The building wears the skin if the player owns it or it is never sold; false otherwise.
	/// </summary>
	public bool TryUpdateCustomization(BuildingSkinOption skin)
	{
		if (skin == null || !(skin.Purchased || skin.NotPurchasable))
		{
			return false;
		}
		string prevSkin = CurrentSkin;
		CurrentSkin = skin.Name;
		UpdateObjectSkin(skin.Name, BuildingTransitionType.FreeCustomization, prevSkin);
		Save();
		return true;
	}

	/// <summary>
	/// Shows the skin as a preview; the current skin stays.
	/// </summary>
	public void UpdateGameObjectSkin(string skinName, BuildingTransitionType transitionType)
	{
		UpdateObjectSkin(skinName, transitionType, CurrentSkin);
	}

	public void UpdateGameObjectCurrentSkin(BuildingTransitionType transitionType)
	{
		UpdateObjectSkin(CurrentSkin, transitionType, CurrentSkin);
	}

	private void UpdateObjectSkin(string skinName, BuildingTransitionType transitionType, string prevSkinName)
	{
		BuildingGameObject buildingObject = Object;
		if (buildingObject != null && skinName != null)
		{
			buildingObject.UpdateSkin(skinName, transitionType, prevSkinName);
		}
	}

	/// <summary>
	/// Takes back what the saves keep of it: its state, its skin (by its place among the object's
	/// skins) and the skin options the player owns (one bit each, in their order).
	/// </summary>
	public void ApplySave(State state, int skinIndex, int boughtSkins)
	{
		BuildingGameObject buildingObject = Object;
		if (buildingObject != null && skinIndex >= 0 && skinIndex < buildingObject.buildingSkins.Length && buildingObject.buildingSkins[skinIndex] != null)
		{
			CurrentSkin = buildingObject.buildingSkins[skinIndex].name;
		}
		for (int i = 0; i < _skinOptions.Count && i < 32; i++)
		{
			_skinOptions[i].Purchased = (boughtSkins & (1 << i)) != 0;
		}
		CurrentState = state;
		UpdateGameObjectCurrentSkin(BuildingTransitionType.None);
		SetState(state);
	}

	public int GetSkinIndex()
	{
		BuildingGameObject buildingObject = Object;
		if (buildingObject == null || CurrentSkin == null)
		{
			return -1;
		}
		return System.Array.FindIndex(buildingObject.buildingSkins, x => x != null && x.name == CurrentSkin);
	}

	public int GetBoughtSkins()
	{
		int bought = 0;
		for (int i = 0; i < _skinOptions.Count && i < 32; i++)
		{
			if (_skinOptions[i].Purchased)
			{
				bought |= 1 << i;
			}
		}
		return bought;
	}

	private void Save()
	{
		if (MonoSingleton<GameController>.HasInstance)
		{
			MonoSingleton<GameController>.Instance.Locations.SaveBuildings();
		}
	}

	private void SetState(State state)
	{
		CurrentState = state;
		foreach (BuildingSkinGameObject skin in GetComponentsInChildren<BuildingSkinGameObject>(true))
		{
			skin.UpdateByState(state);
		}
	}
}
