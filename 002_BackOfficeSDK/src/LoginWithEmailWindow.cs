/*
 * Email entry window. It submits the typed email, as long as the input reports it valid, through
 * SubmitEmailButtonClickEvent, and it offers a cancel action. The title can switch to an error
 * message that depends on a link token's service type. Between StartEmailSubmitLoading and
 * FinishEmailSubmitLoading, the input and both buttons are locked and a loader is shown. The
 * embedded auth view is exposed to callers through the interface.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    internal class LoginWithEmailWindow : Window, ILoginWithEmailWindow
    {
        [SerializeField] EmailInputField _emailInputField = null;
        [SerializeField] private Button _cancelButton;
        [SerializeField] private Button _submitEmailButton;
        [SerializeField] private LoaderView _emailSubmitLoaderView;

        [SerializeField] private GameObject _defaultTitle;
        [SerializeField] private GameObject _linkTokenErrorTitle;
        [SerializeField] private Text _linkTokenErrorTextElement;
        /// <summary>
        /// A format string whose {0} is replaced by the link token's serviceType to form a
        /// localization key.
        /// </summary>
        [SerializeField] private string _linkTokenErrorTextKeyFmt;


        [SerializeField] private AuthView _authView;

        public event Action CancelButtonClickEvent;
        public event Action<string> SubmitEmailButtonClickEvent;

        IAuthView ILoginWithEmailWindow.AuthView => _authView;

        private void Awake()
        {
            _cancelButton.onClick.AddListener(CancelButtonClick);
            _submitEmailButton.onClick.AddListener(SubmitEmailButtonClick);
            _emailInputField.ValueChangedEvent += OnInputValueChanged;
        }

        public override void Open()
        {
            base.Open();
            // Clears the field on every opening, so UpdateEmail must be called after Open to
            // prefill an address.
            _emailInputField.SetText(string.Empty);
        }

        void ILoginWithEmailWindow.UpdateEmail(string email)
        {
            _emailInputField.SetText(email);
        }

        void ILoginWithEmailWindow.UpdateLinkTokenErrorStatus(AuthLinkToken linkToken)
        {
            // A null token shows the default title, and any token switches to the error title; the
            // two are never shown together.
            _defaultTitle.SetActive(linkToken == null);
            _linkTokenErrorTitle.SetActive(linkToken != null);
            if (linkToken != null)
            {
                // The key is the serialized format with serviceType inserted, and the resulting
                // text is looked up in localization.
                var errorKey = string.Format(_linkTokenErrorTextKeyFmt, linkToken.serviceType);
                _linkTokenErrorTextElement.text = LocalizationManager.Instance.GetText(errorKey);
            }
        }

        void ILoginWithEmailWindow.UpdateBackButtonVisibility(bool value)
        {
            // Unlike EnableButtons, this hides the cancel button completely.
            _cancelButton.gameObject.SetActive(value);
        }

        void ILoginWithEmailWindow.StartEmailSubmitLoading()
        {
            EnableButtons(false);
            _emailSubmitLoaderView.ShowLoader();
        }

        void ILoginWithEmailWindow.FinishEmailSubmitLoading()
        {
            EnableButtons(true);
            _emailSubmitLoaderView.HideLoader();
        }

        private void CancelButtonClick()
        {
            CancelButtonClickEvent?.Invoke();
        }

        private void SubmitEmailButtonClick()
        {
            // Validity is checked again at click time, so an invalid text is never raised, and a
            // click with no subscriber does nothing.
            if (SubmitEmailButtonClickEvent != null && _emailInputField.IsTextValid())
            {
                SubmitEmailButtonClickEvent.Invoke(_emailInputField.GetText());
            }
        }

        private void OnInputValueChanged()
        {
            // Keeps Submit in step with validity on every edit of the text.
            _submitEmailButton.interactable = _emailInputField.IsTextValid();
        }

        /// <summary>
        /// Also reachable from outside the interface, since it is public.
        /// </summary>
        public void EnableButtons(bool value)
        {
            _emailInputField.SetInteractable(value);
            _cancelButton.interactable = value;
            _submitEmailButton.interactable = value;
        }
    }
}
