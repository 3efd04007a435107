/*
 * Common base for overlay window states, providing the shared header with back and quit buttons
 * plus the canvas quit and escape handling. OnEnterState loads the header and subscribes to it and
 * to the canvas, and OnExitState removes the same handlers, so subscriptions stay balanced when
 * subclasses call both bases. Subclasses opt in to the back button through IsBackButtonVisible and
 * OnBackButtonClick. They set IsBusy to block quitting while a request runs.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    internal abstract class BaseWindowState : OverlayState
    {
        /// <summary>
        /// Set by subclasses around server requests, and checked here before quitting.
        /// </summary>
        protected bool IsBusy { get; set; }

        private IHeaderWindow _header;

        public override void OnEnterState(OverlayController overlay)
        {
            base.OnEnterState(overlay);

            _overlay.CurrentWindowManager.LoadWindow<IHeaderWindow>("Header").Done(header =>
            {
                _header = header;
                _header.Open();
                _header.BackButtonClickEvent += OnBackButtonClick;
                _header.QuitButtonClickEvent += OnQuitButtonClick;

                // Visibility is asked once, when the header has loaded, so a subclass's answer
                // should not change later in the state.
                if (IsBackButtonVisible())
                {
                    _header.ShowBackButton();
                }
                else
                {
                    _header.HideBackButton();
                }
            });

            // The canvas also raises quit and escape events, so quitting works even before the
            // header has loaded.
            _overlay.CurrentWindowManager.Canvas.QuitButtonClickEvent += OnQuitButtonClick;
            _overlay.CurrentWindowManager.Canvas.EcsapeButtonClickEvent += OnEscapeButtonClick;
        }

        public override void OnExitState()
        {
            _header.BackButtonClickEvent -= OnBackButtonClick;
            _header.QuitButtonClickEvent -= OnQuitButtonClick;

            _overlay.CurrentWindowManager.Canvas.QuitButtonClickEvent -= OnQuitButtonClick;
            _overlay.CurrentWindowManager.Canvas.EcsapeButtonClickEvent -= OnEscapeButtonClick;
        }

        protected virtual bool IsBackButtonVisible()
        {
            return false;
        }

        protected virtual void OnBackButtonClick()
        {
        }

        protected void UpdateEmail(string email)
        {
            _overlay.CurrentWindowManager.LoadWindow<IHeaderWindow>("Header").Done(header => { header.UpdateEmail(email); });
        }

        protected void HideEmail()
        {
            _overlay.CurrentWindowManager.LoadWindow<IHeaderWindow>("Header").Done(header => { header.HideEmail(); });
        }

        private void OnQuitButtonClick()
        {
            // Quit is ignored while a subclass has a request in flight.
            if (IsBusy)
                return;

            _overlay.CurrentWindowManager.LoadWindow("Header").Done(header =>
            {
                header.Close();
            });

            // With no account registered, quitting restarts through ReinitState. With an account,
            // the overlay closes and the listener receives that account.
            if (_overlay.elrerioIdService.Account == null)
            {
                _overlay.Transition(new ReinitState());
            }
            else
            {
                _overlay.Close();
            }
        }

        private void OnEscapeButtonClick()
        {
            // Escape acts as back when the state shows a back button and as quit otherwise. Only
            // the quit path checks IsBusy here.
            if (IsBackButtonVisible())
            {
                OnBackButtonClick();
            }
            else
            {
                OnQuitButtonClick();
            }
        }
    }
}
