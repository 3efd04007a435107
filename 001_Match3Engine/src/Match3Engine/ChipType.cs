/*
 * The ids of the board's chips that are no fruit, as the mechanics' rules name them (the lock over a
 * cap, a nut or an umbrella is hit by a match beside it). The first commit gives no numbers: these
 * are the project's own, past the fruits' colours, the chips' collect ids and the CollectItemId.
 */
namespace Match3Engine
{
    public enum ChipType
    {
        Cap = 110,
        Nut = 111,
        Umbrella = 112
    }
}
