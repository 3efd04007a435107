
/// <summary>
/// Unlocks the pet named AnimalId, creates its character and unlocks its default skin. An unknown
/// name does nothing. The reward can come from the roulette only while no character with that name
/// exists, and its analytics name is "animal_" plus the id.
/// </summary>
public class SimpleAnimalReward : BaseReward
{

    public string AnimalId { get; private set; }

    public SimpleAnimalReward(string animalId) : base(1, RewardType.Animal)
    {
        AnimalId = animalId;
    }

    public override void ReceiveReward(RecieveRewardData recieveData = default)
    {
        AnimalCollectionElement pet = MonoSingleton<GameController>.Instance.MagicBox.GetPetAnimalByName(AnimalId);
        if (pet != null)
        {
            pet.Locked = false;
            MonoSingleton<GameController>.Instance.MyPets.UnlockPetAndCreateCharacter(pet);
            MonoSingleton<GameController>.Instance.MyPets.UnlockDefaultSkin(pet);
        }
    }

    public override bool IsReceivableFromRoulette()
    {
        return MonoSingleton<GameController>.Instance.Characters.GetCharacterByName(AnimalId) == null;
    }

    public override string GetAnalyticsName()
    {
        return $"animal_{AnimalId}";
    }
}
