/*
 * Collects a numeric code from the user for a shown email address and raises it as a uint when
 * Submit is pressed. Submit is clickable only while the input holds a valid code. Between
 * StartCodeSubmitLoading and FinishCodeSubmitLoading, every control is locked and a loader is
 * shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    internal class CodeEnteringWindow : Window, ICodeEnteringWindow
    {
        [SerializeField] private Button _cancelButton;
        [SerializeField] private Button _submitCodeButton;
        [SerializeField] private CodeInputField _codeInputField;
        [SerializeField] private Text _emailTextField;
        [SerializeField] private LoaderView _loaderView;

        public event Action CancelButtonClickEvent;
        public event Action<uint> SubmitCodeButtonClickEvent;

        private void Awake()
        {
            _cancelButton.onClick.AddListener(CancelButtonClick);
            _submitCodeButton.onClick.AddListener(SubmitCodeButtonClick);
            _codeInputField.ValueChangedEvent += OnInputValueChanged;
        }

        public override void Open()
        {
            base.Open();
            // Each opening starts with an empty code, so a code from the last attempt is never
            // shown.
            _codeInputField.ClearCode();
        }

        void ICodeEnteringWindow.UpdateEmail(string email)
        {
            _emailTextField.text = email;
        }

        void ICodeEnteringWindow.StartCodeSubmitLoading()
        {
            EnableButtons(false);
            _loaderView.ShowLoader();
        }

        void ICodeEnteringWindow.FinishCodeSubmitLoading()
        {
            EnableButtons(true);
            _loaderView.HideLoader();
        }

        private void CancelButtonClick()
        {
            CancelButtonClickEvent?.Invoke();
        }

        private void SubmitCodeButtonClick()
        {
            // Sends whatever GetCode returns, and the conversion to uint happens inside the input
            // field.
            SubmitCodeButtonClickEvent?.Invoke(_codeInputField.GetCode());
        }

        private void OnInputValueChanged()
        {
            // Runs on every change, so Submit follows the validity of the input as the user types.
            _submitCodeButton.interactable = _codeInputField.IsCodeValid();
        }

        private void EnableButtons(bool value)
        {
            _cancelButton.interactable = value;
            _submitCodeButton.interactable = value;
            // The input field is locked as well, so the code cannot change while a submit is in
            // progress.
            _codeInputField.SetInteractable(value);
        }
    }
}
