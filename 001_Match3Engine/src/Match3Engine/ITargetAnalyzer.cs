/*
 * A piece that tells a bomb's rocket which slot to strike for it (GetSlotForBRocket; null for none).
 */
namespace Match3Engine
{
    public interface ITargetAnalyzer
    {
        Slot GetSlotForBRocket();
    }
}
