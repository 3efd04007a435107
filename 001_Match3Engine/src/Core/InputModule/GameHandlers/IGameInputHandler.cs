/*
 * Game input handler in a visitor scheme: each Handle method receives an IHandlerVisitor, swaps
 * and moves add a Side, and GetX and GetY return integers.
 */
using Match3Engine;
using UnityEngine;

namespace Core.InputModule.GameHandlers
{
    public interface IGameInputHandler
    {
        void HandleDown(IHandlerVisitor visitor);
        void HandleUp(IHandlerVisitor visitor);
        void HandleClick(IHandlerVisitor visitor);
        void HandleSwap(IHandlerVisitor visitor, Side side);
        void HandleMove(IHandlerVisitor visitor, Vector3 position, Side side);
        int GetX();
        int GetY();
    }
}
