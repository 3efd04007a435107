/*
 * A state of an element that changes its ways as the level goes on (the snail's showing, idle,
 * moving, hiding and sleeping): it starts and stops with the element's change of state, moves on
 * at the end of each move, and answers a blast.
 */
namespace Match3Engine.StatebleItem
{
    public interface IState<T>
    {
        void OnActivate(T context);

        void OnDeactivate(T context);

        void FinishMove(T context);

        bool ProcessExplodeIn(T context);
    }
}
