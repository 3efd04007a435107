/*
 * An item that a collector under it takes: Collect counts it and takes it off the board.
 */
namespace Match3Engine
{
    public interface ICollectableItem
    {
        void Collect();
    }
}
