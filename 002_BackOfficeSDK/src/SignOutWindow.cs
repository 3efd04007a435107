/*
 * Sign-out dialog that shows the account email, forwards cancel and sign-out clicks as events, and
 * locks its controls while a sign-out is in progress.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    internal class SignOutWindow : Window, ISignOutWindow
    {
        #region ---------- Properties ----------

        /// <summary>
        /// The window doesn't close itself on cancel; that is left to the subscriber.
        /// </summary>
        public event Action CancelButtonClickEvent;
        public event Action<bool> SignOutButtonClickEvent;
        public event Action<bool> SignOutAllDevicesButtonClickEvent;

        #endregion

        #region ---------- Unity Fields ----------

        [SerializeField]
        private Text _emailTextField;
        
        [SerializeField]
        private Button _cancelButton;
        
        [SerializeField]
        private SignOutButtonsView _signOutButtons;

        [SerializeField]
        private Toggle _rememberAccountCheckBox;

        #endregion

        #region ---------- Public Methods ----------

        /// <summary>
        /// Wires the two buttons once, when the component first wakes.
        /// </summary>
        private void Awake()
        {
            _cancelButton.onClick.AddListener(CancelButtonClick);
            _signOutButtons.SubmitButton.onClick.AddListener(SignOutButtonClick);
        }

        void ISignOutWindow.UpdateEmail(string email)
        {
            _emailTextField.text = email;
        }

        void ISignOutWindow.StartSignOutLoading()
        {
            EnableButtons(false);
            _signOutButtons.ShowLoader();
        }

        void ISignOutWindow.FinishSignOutLoading()
        {
            EnableButtons(true);
            _signOutButtons.HideLoader();
        }

        #endregion

        #region ---------- Private Methods ----------

        private void CancelButtonClick()
        {
            if (CancelButtonClickEvent != null)
            {
                CancelButtonClickEvent();
            }
        }

        private void SignOutButtonClick()
        {
            // The remember-account toggle is read at click time, so the value sent is whatever the
            // player left it at.
            if (SignOutButtonClickEvent != null)
            {
                SignOutButtonClickEvent(_rememberAccountCheckBox.isOn);
            }
        }

        /// <summary>
        /// Cancel, the sign-out buttons and the toggle are locked together, so the choice can't
        /// change or be sent again while the request runs. FinishSignOutLoading re-enables them.
        /// </summary>
        private void EnableButtons(bool value)
        {
            _cancelButton.interactable = value;
            _signOutButtons.EnableButtons(value);
            _rememberAccountCheckBox.interactable = value;
        }

        #endregion
    }
}
