/*
 * Holds the current overlay state and switches between states, waiting on each old state's exit
 * promise before entering the next.
 */
namespace BackOfficeSDK
{
    internal class OverlayNavigation
    {
        private readonly OverlayController _overlay;
        private IOverlayState _state;

        public OverlayNavigation(OverlayController overlay)
        {
            _overlay = overlay;
        }

        public void Start(IOverlayState initialState)
        {
            _state = initialState;
            _state.OnEnterState(_overlay);
        }

        public void Transition(IOverlayState nextState)
        {
            _state.OnExitState();

            IPromise exitPromise = _state.GetExitPromise();

            _state = nextState;
            // The new state enters only when the old one's exit promise resolves and it is still
            // current. If another Transition comes first, the skipped state is never entered.
            exitPromise.Done(() => { if (_state == nextState) nextState.OnEnterState(_overlay); });
        }

        public void Stop()
        {
            // Stop exits without waiting on the exit promise, and clearing _state means no pending
            // entry can match afterwards.
            _state.OnExitState();
            _state = null;
        }
    }
}
