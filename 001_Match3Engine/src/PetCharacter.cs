/*
 * A pet of the garden: a character that the player owns as a lot of the magic box
 * (AnimalCollectionElement); its icon's reward is the pet's (PetsController.TakePetReward).
 */
using CharacterSystem;

public class PetCharacter : BaseCharacter
{
}
