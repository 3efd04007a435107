/*
 * A bottle filled with liquid a bit at a time (a board item's fill level).
 */
namespace Match3Engine
{
    public interface ILiquidBottle
    {
    }
}
