/*
 * Base for overlay states. It stores the OverlayController on entry and exposes an exit promise
 * that can be awaited before the next state starts. It also holds the shared routing used after
 * sign-out or token expiry: saved emails lead to account selection, otherwise the user goes to the
 * split or combined login screen.
 */
namespace BackOfficeSDK
{
    internal abstract class OverlayState : IOverlayState
    {
        protected OverlayController _overlay;
        
        /// <summary>
        /// Created together with the state, so GetExitPromise returns a usable promise even before
        /// entry. Subclasses that override OnExitState resolve it themselves.
        /// </summary>
        protected Promise _exitPromise = new Promise();

        protected OverlayState()
        {
        }

        public virtual void OnEnterState(OverlayController overlay)
        {
            _overlay = overlay;
        }

        public virtual void OnExitState()
        {
            _exitPromise.Resolve();
        }

        public IPromise GetExitPromise()
        {
            return _exitPromise;
        }

        protected void ProcessExpiredTokenCase()
        {
            // The account is removed before routing, so the next state starts unregistered.
            _overlay.elrerioIdService.RemoveAccount();
            TransitionToNotRegisteredState();
        }

        protected void TransitionToNotRegisteredState()
        {
            if (_overlay.elrerioIdService.LocalStorage.GetSavedEmailsCount() > 0)
            {
                _overlay.Transition(new AccountSelectionWindowState());
            }
            else
            {
                TransitionToLoginState();
            }
        }

        protected void TransitionToLoginState()
        {
            if (_overlay.ShouldLoginScreenBeSplitted())
            {
                _overlay.Transition(new EmailOrFacebookWindowState());
            }
            else
            {
                _overlay.Transition(new LoginWithEmailWindowState(null, null));
            }
        }
    }
}
