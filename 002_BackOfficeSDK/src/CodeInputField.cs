/*
 * Takes a six-digit code through an InputField on the same object and mirrors each character into
 * its own Text cell. A placeholder object is shown only at the next cell to fill. Enabling marks
 * Code as the active input type, which the keyboard animator uses to pick its code animation.
 */
using BackOfficeSDK;
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    [RequireComponent(typeof(InputField))]
    internal class CodeInputField : MonoBehaviour
    {
        [SerializeField]
        private Button _submitCodeButton;
        [SerializeField]
        private Text[] _numbers;
        [SerializeField]
        private GameObject[] _placeholders;

        public event Action ValueChangedEvent;

        private InputField _inputField;

        private static Regex _validCodeRegex = new Regex(@"^\d{6}$");

        public void ClearCode()
        {
            _inputField.text = string.Empty;
            // Calling the handler directly refreshes the cells and raises ValueChangedEvent,
            // whether or not the field fires its own change event.
            OnInputValueChanged(string.Empty);
        }

        /// <summary>
        /// Call only after IsCodeValid returns true, because uint.Parse throws on empty or
        /// non-numeric text. Six digits always fit in a uint.
        /// </summary>
        public uint GetCode()
        {
            return uint.Parse(_inputField.text);
        }

        public bool IsCodeValid()
        {
            return _validCodeRegex.IsMatch(_inputField.text);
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
            InputManager.Instance.ActiveInputType = InputFieldType.Code;
        }

        private void OnInputValueChanged(string code)
        {
            for (int i = 0; i < _numbers.Length; i++)
            {
                // For the code "12", cells 0 and 1 show "1" and "2" and only placeholder 2 is
                // active; with six characters and six cells, no placeholder is active.
                // _placeholders needs at least as many entries as _numbers.
                _numbers[i].text = i < code.Length ? code[i].ToString() : string.Empty;
                _placeholders[i].SetActive(i == code.Length);
            }

            ValueChangedEvent?.Invoke();
        }

        private void OnInputEditEnd(string value)
        {
        }
    }
}
