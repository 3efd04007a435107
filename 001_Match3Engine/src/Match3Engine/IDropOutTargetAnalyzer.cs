/*
 * A piece that drops out of the board at the bottom: CheckBottomSlot tells whether a slot below it
 * ends the search for a bomb's target (slot then holds the target, or null).
 */
namespace Match3Engine
{
    public interface IDropOutTargetAnalyzer
    {
        bool CheckBottomSlot(ref Slot slot);
    }
}
