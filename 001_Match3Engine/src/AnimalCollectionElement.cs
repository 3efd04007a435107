/*
 * A pet's lot of the magic box: the pet is a character of the garden that the lot brings into the
 * scene when it is owned (EnableObject) and takes away (DisableObject); it appears at its start
 * position. Its picture is its skin's.
 */
using UnityEngine;

public class AnimalCollectionElement : AnimalCollectionElementBase
{
	public Vector3 StartPosition;

	public string SpriteName
	{
		get { return SkinId; }
	}

	public AnimalCollectionElement(UIShopElementData shopElementData)
		: base(shopElementData)
	{
	}

	public override bool IsObjectEnabled()
	{
		return Character != null;
	}

	public override void EnableObject()
	{
		if (Character == null)
		{
			MonoSingleton<GameController>.Instance.MyPets.CreatePetCharacter(this, false);
		}
	}

	public override void DisableObject()
	{
		MonoSingleton<GameController>.Instance.Characters.RemoveCharacterFromScene(ElementName);
	}
}
