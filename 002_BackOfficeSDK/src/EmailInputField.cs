/*
 * Handles e-mail entry with an animated placeholder and a validity indicator driven by two
 * animators. Focus changes are found by polling in Update, and text changes come from the field's
 * event. Both paths go through UpdateAnimationState, which works from the current text and focus.
 * Valid or invalid is shown only while the field is not focused and holds text. Enabling marks
 * Email as the active input type for the keyboard animator.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    [RequireComponent(typeof(InputField))]
    internal class EmailInputField : MonoBehaviour
    {
        private const string ANIMATOR_PARAMETER_NAME_FOCUS = "Focus";
        private const string ANIMATOR_PARAMETER_NAME_VALID = "Valid";
        private const string ANIMATOR_PARAMETER_NAME_INVALID = "Invalid";

        public event Action ValueChangedEvent;
        public event Action<bool> InputFocusChangedEvent;

        private InputField _inputField;
        private bool _isInputFocused;
        private static Regex _validEmailRegex = new Regex("^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\\.[a-zA-Z]{2,}$");

        [SerializeField]
        private Animator _placeholderAnimator;
        [SerializeField]
        private Animator _validationAnimator;

        public void SetText(string text)
        {
            _inputField.text = text;
            // Calling the handler directly updates the animators and raises ValueChangedEvent even
            // if the field does not fire its own event.
            OnInputValueChanged(text);
        }

        public string GetText()
        {
            return _inputField.text;
        }

        public bool IsTextValid()
        {
            return _validEmailRegex.IsMatch(_inputField.text);
        }

        public void SetInteractable(bool value)
        {
            _inputField.interactable = value;
        }

        private void Awake()
        {
            _inputField = GetComponent<InputField>();
            _inputField.onValueChanged.AddListener(OnInputValueChanged);
            _inputField.onEndEdit.AddListener(OnInputEditEnd);
        }

        private void OnEnable()
        {
            InputManager.Instance.ActiveInputType = InputFieldType.Email;
        }

        private void OnInputValueChanged(string newValue)
        {
            UpdateAnimationState();
            ValueChangedEvent?.Invoke();
        }

        private void OnInputEditEnd(string value)
        {
        }

        private void Update()
        {
            // InputField raises no focus event, so focus is compared every frame and the animators
            // update only when it changes.
            if (_isInputFocused != _inputField.isFocused)
            {
                _isInputFocused = _inputField.isFocused;
                UpdateAnimationState();
            }
        }

        private void UpdateAnimationState()
        {
            // With empty text, the placeholder follows focus and both validity flags are cleared,
            // so no verdict shows for an empty field.
            if (_inputField.text == string.Empty)
            {
                _placeholderAnimator.SetBool(ANIMATOR_PARAMETER_NAME_FOCUS, _inputField.isFocused);
                _validationAnimator.SetBool(ANIMATOR_PARAMETER_NAME_VALID, false);
                _validationAnimator.SetBool(ANIMATOR_PARAMETER_NAME_INVALID, false);
            }
            else
            {
                // Whenever text is present, the placeholder stays in its focused state, whatever
                // the actual focus.
                _placeholderAnimator.SetBool(ANIMATOR_PARAMETER_NAME_FOCUS, true);
                bool isTextValid = _validEmailRegex.IsMatch(_inputField.text);
                _validationAnimator.SetBool(ANIMATOR_PARAMETER_NAME_VALID, !_inputField.isFocused && isTextValid);
                _validationAnimator.SetBool(ANIMATOR_PARAMETER_NAME_INVALID, !_inputField.isFocused && !isTextValid);
            }
        }
    }
}
