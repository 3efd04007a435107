/// <summary>
/// Gives each booster an explicit int id; the ids 0 to 16 are each used once but listed out of
/// order.
/// </summary>
public enum BoosterType : int
{
    MixAndDouble = 0,
    Broom = 1,
    DoubleIcecream = 5,
    TripleAndDouble = 6,
    Swap = 7,
    IcecreamBox = 9,
    Bomb = 2,
    Dynamite = 3,
    Warhead = 4,
    NotSpendHearts = 10,
    Deprecated = 8,
    Lightning = 11,
    Hammer = 12,
    TwoBombs = 13,
    DynamiteAndLightning = 14,
    DepthBomb = 15,
    MegaBomb = 16
}
