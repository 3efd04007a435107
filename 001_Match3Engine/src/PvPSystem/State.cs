/*
 * A state of the PvP battle's state machine (PvPStateMachine, its Owner): it hears its entry, each frame
 * while it is the machine's current state, and its exit, and the board's inputs of the move (a swap, a double
 * click, a booster spawned on a cell, the move closed). A state that has no use for an input leaves it alone.
 */
using System;
using Match3Engine;

namespace PvPSystem
{
    [Serializable]
    public abstract class State
    {
        public PvPStateMachine Owner { get; set; }

        public virtual void OnEnterState()
        {
        }

        public virtual void OnUpdateState(float deltaTime)
        {
        }

        public virtual void OnExitState()
        {
        }

        public virtual void DoublebClick(int x, int y)
        {
        }

        public virtual void Swap(int x, int y, Side side)
        {
        }

        public virtual void SpawnBooster(int x, int y, BoosterType booster)
        {
        }

        public virtual void CloseMove()
        {
        }
    }
}
