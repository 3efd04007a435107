/*
 * The garden's characters, as GameController hands them out (GameController.Characters): finds a
 * character of the loaded scene by its name, stops them all, turns a character's idle life on or
 * off.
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

	public void StopAllCharactersMovement()
	{
		foreach (BaseCharacter character in Object.FindObjectsOfType<BaseCharacter>())
		{
			if (character.MovementController != null)
			{
				character.MovementController.Stop();
			}
		}
	}

	public void EnableCharacterAI(BaseCharacter character, bool enable)
	{
		if (character != null && character.CharacterAI != null)
		{
			character.CharacterAI.Enable(enable);
		}
	}
}
