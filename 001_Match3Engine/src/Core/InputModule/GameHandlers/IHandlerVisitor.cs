/*
 * Visitor notified of activation and of presses, clicks and swaps. OnPressDown, OnPressUp and
 * OnClick are overloaded by Slot, Chip, Ability and Substrate, so the argument's static type picks
 * the overload.
 */
using Match3Engine;

namespace Core.InputModule.GameHandlers
{
    public interface IHandlerVisitor
    {
        void OnActivate();
        void OnDeactivate();
        void OnPressDown(Slot slot);
        void OnPressDown(Chip chip);
        void OnPressUp(Slot slot);
        void OnPressUp(Chip chip);
        void OnClick(Slot slot);
        void OnClick(Chip chip);
        void OnClick(Match3Engine.Core.Ability ability);
        void OnClick(Match3Engine.Substrate substrate);
        void OnSwap(Chip chip, Side swapSide);
    }
}
