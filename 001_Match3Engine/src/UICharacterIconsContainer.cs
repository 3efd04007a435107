/*
 * Keeps at most one icon per character name, each created from a prefab chosen by EatState and
 * parented under iconsRoot. Adding with the same state keeps the current icon; a different state
 * creates and attaches the new icon, swaps it into the dictionary, then destroys the old one.
 * Removing forgets and destroys the icon. Awake fills the prefab table, so it must run before any
 * icon is created.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.Types;
using CharacterSystem;
using UnityEngine;

public class UICharacterIconsContainer : MonoBehaviour
{
	public UICharacterIconGetRewardState GetRewardButtonStatePrefab;

	public Transform iconsRoot;

	/// <summary>
	/// Only GetReward is registered, so CreateBuildingIcon throws KeyNotFoundException for any
	/// other state.
	/// </summary>
	private Dictionary<EatState, UICharactersIconBase> _prefabs;

	private Dictionary<string, UICharactersIconBase> _icons = new Dictionary<string, UICharactersIconBase>();

	private void Awake()
	{
		_prefabs = new Dictionary<EatState, UICharactersIconBase>();
		_prefabs.Add(EatState.GetReward, GetRewardButtonStatePrefab);
	}

	public void AddCharacterIcon(BaseCharacter character, EatState type)
	{
		// Characters with the same name share one icon slot.
		string key = character.characterName;
		if (_icons.ContainsKey(key))
		{
			UICharactersIconBase currentIcon = _icons[key];
			if (type != currentIcon.GetIconType())
			{
				UICharactersIconBase newIcon = CreateBuildingIcon(type);
				newIcon.AttachToBuilding(character);
				_icons[key] = newIcon;
				DestroyCharacterIcon(currentIcon);
			}
			return;
		}
		UICharactersIconBase icon = CreateBuildingIcon(type);
		icon.AttachToBuilding(character);
		_icons.Add(key, icon);
	}

	public void RemoveCharacterIcon(BaseCharacter character)
	{
		string key = character.characterName;
		if (_icons.ContainsKey(key))
		{
			UICharactersIconBase icon = _icons[key];
			_icons.Remove(key);
			DestroyCharacterIcon(icon);
		}
	}

	private UICharactersIconBase CreateBuildingIcon(EatState type)
	{
		UICharactersIconBase component = Object.Instantiate(_prefabs[type].gameObject).GetComponent<UICharactersIconBase>();
		component.transform.SetParent(iconsRoot, false);
		MakeDirtyIconsRoot();
		// Each icon gets this container's RectTransform as its parent rect.
		component.parentRectTransform = base.transform as RectTransform;
		return component;
	}

	private void DestroyCharacterIcon(UICharactersIconBase icon)
	{
		UnityEngine.Object.Destroy(icon.gameObject);
	}

	private void MakeDirtyIconsRoot()
	{
		// Switching iconsRoot off and back on runs its disable and enable callbacks, so its
		// components react to the newly added child.
		iconsRoot.gameObject.SetActive(false);
		iconsRoot.gameObject.SetActive(true);
	}
}
