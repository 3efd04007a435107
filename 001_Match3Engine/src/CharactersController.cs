/*
 * The garden's characters, as GameController hands them out (GameController.Characters): finds a
 * character of the loaded scene by its name, stops them all, turns a character's idle life on or
 * off, brings a character into the scene (a pet as a PetCharacter) and takes it away. The characters'
 * prefabs are not here: a character brought in is a blank object with its character component.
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

	/// <summary>
	/// A character of that name made at the point (a pet's lot names a pet).
	/// </summary>
	public BaseCharacter CreateCharacterInScene(string characterName, Vector3 position, Vector3 rotation, Transform parent)
	{
		GameObject characterObject = new GameObject(characterName);
		characterObject.transform.SetParent(parent, false);
		characterObject.transform.position = position;
		characterObject.transform.eulerAngles = rotation;
		// A character's prefab holds its animator.
		characterObject.AddComponent<Animator>();
		BaseCharacter character = MonoSingleton<GameController>.Instance.MagicBox.GetPetAnimalByName(characterName) != null
			? characterObject.AddComponent<PetCharacter>()
			: characterObject.AddComponent<BaseCharacter>();
		character.characterName = characterName;
		// As a character's prefab wires them: it walks and is animated by its own object's components.
		character.MovementController = characterObject.GetComponent<MovementController>();
		character.AnimController = characterObject.GetComponent<CharacterAnimatorController>();
		return character;
	}

	public void RemoveCharacterFromScene(string characterName)
	{
		BaseCharacter character = GetCharacterByName(characterName);
		if (character != null)
		{
			Object.Destroy(character.gameObject);
		}
	}
}
