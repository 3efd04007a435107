/*
 * The garden's characters, as GameController hands them out (GameController.Characters): finds a
 * character of the loaded scene by its name.
 */
using CharacterSystem;
using UnityEngine;

public class CharactersController
{
	/// <summary>
	/// The active character of that name in the scene, or null.
	/// </summary>
	public BaseCharacter GetCharacterByName(string characterName)
	{
		foreach (BaseCharacter character in Object.FindObjectsOfType<BaseCharacter>())
		{
			if (character.characterName == characterName)
			{
				return character;
			}
		}
		return null;
	}
}
