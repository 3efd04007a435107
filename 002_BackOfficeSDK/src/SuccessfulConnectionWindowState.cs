/*
 * Shows a confirmation after a successful code login and moves to the main window when the user
 * accepts. The accept event is subscribed once the window loads and unsubscribed on exit, before
 * the window closes.
 */
namespace BackOfficeSDK
{
    internal class SuccessfulConnectionWindowState : BaseWindowState
    {
        private ISuccessfulConnectionWindow _window;

        public SuccessfulConnectionWindowState()
        {
        }

        public override void OnEnterState(OverlayController overlay)
        {
            base.OnEnterState(overlay);
            
            _overlay.CurrentWindowManager.LoadWindow<ISuccessfulConnectionWindow>("SuccessfulConnection")
                .Done(OnWindowLoaded);
        }

        private void OnWindowLoaded(ISuccessfulConnectionWindow window)
        {
            _window = window;
            _window.Open();
            _window.AcceptButtonClickEvent += OnAcceptButtonClick;
        }

        public override void OnExitState()
        {
            _window.AcceptButtonClickEvent -= OnAcceptButtonClick;
            _window.Close();
            
            base.OnExitState();
            
            _exitPromise.Resolve();
        }
        
        private void OnAcceptButtonClick()
        {
            _overlay.Transition(new MainWindowState());
        }
    }
}
