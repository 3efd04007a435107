/*
 * Offers a connect-via-email button that raises an event, and exposes its embedded auth view to
 * callers through the interface.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    internal class EmailOrFacebookWindow : Window, IEmailOrFacebookWindow
    {
        [SerializeField] private Button _connectViaEmailButton = null;
        [SerializeField] private AuthView _authView = null;

        public event Action ConnectViaEmailButtonClickEvent;

        IAuthView IEmailOrFacebookWindow.AuthView => _authView;

        private void Awake()
        {
            _connectViaEmailButton.onClick.AddListener(ConnectViaEmailButtonClick);
        }

        /// <summary>
        /// Only the email button is toggled here, and the auth view's buttons are left unchanged.
        /// </summary>
        void IEmailOrFacebookWindow.EnableButtons(bool value)
        {
            _connectViaEmailButton.interactable = value;
        }

        private void ConnectViaEmailButtonClick()
        {
            ConnectViaEmailButtonClickEvent?.Invoke();
        }
    }
}
