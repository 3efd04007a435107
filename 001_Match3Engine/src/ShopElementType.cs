/// <summary>
/// Shop element kinds with explicit values out of order, and no member equals 3.
/// </summary>
public enum ShopElementType
{
    Pet = 0,
    PetSkin = 4,
    CharacterSkin = 1,
    Building = 2,
    BuildingSkin = 5,
    Multi = 6
}
