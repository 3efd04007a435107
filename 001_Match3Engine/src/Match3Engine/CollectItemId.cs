/*
 * The ids of the board's collectible items that are no fruit (a fruit's id is its colour), as a
 * level's goals name them. The first commit gives no numbers: these are the project's own, past the
 * fruits' colours and the chips' collect ids.
 */
namespace Match3Engine
{
    public enum CollectItemId
    {
        Butterfly = 100,
        Lifebuoy = 101,
        Snail = 102
    }
}
