/// <summary>
/// Every reward kind, each given an explicit integer value from 0 to 25.
/// </summary>
public enum RewardType
{
    /// <summary>
    /// Coins is 0, so a default or uninitialized RewardType reads as Coins, not Undefined.
    /// </summary>
    Coins = 0,

    BoosterBroom = 1,
    BoosterDoubleIcecream = 2,
    BoosterMixAndDouble = 3,
    BoosterTripleAndDouble = 4,

    LivesRefill = 5,
    OneLiveRefill = 6,

    RandomCoins = 7,
    BoosterSwap = 8,
    BoosterIcecreamBox = 9,
    /// <summary>
    /// Still holds value 10, so every later value stays where it is.
    /// </summary>
    BoosterDeprecated = 10,

    RouletteSpin = 11,
    RouletteItem = 12,

    InfiniteLives = 13,

    Keys = 14,
    Frendies = 15,

    TournamentPoints = 16,

    Dress = 17,
    Animal = 18,
    PetSkin = 19,

    BuildingProgress = 20,
    BuildingCustomization = 21,
    ShopItem = 22,
    /// <summary>
    /// Undefined is 23, not zero, so checks for an unset reward must compare against it explicitly.
    /// </summary>
    Undefined = 23,
    ChestKey = 24,
    Jackpot = 25,
    MultiShopReward = 26,
    /// <summary>
    /// An empty lot of an event's track (Valentine's Day): nothing to give, counted as received.
    /// </summary>
    Nothing = 27
}
