/*
 * Fills the error window's title and description from localization keys built from the error code,
 * and raises an event when the window is closed. Known codes use their own text. Unknown codes
 * fall back to generic text with the code inserted. For code 0, the caller's message is shown as
 * the description.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    internal class ErrorWindow : Window, IErrorWindow
    {
        [SerializeField] private Button _closeButton;
        [SerializeField] private Text _errorCodeTextElement;
        [SerializeField] private Text _errorCodeDescriptionTextElement;

        public event Action CloseButtonClickEvent;

        /// <summary>
        /// Key patterns: {0} takes the error code, so code 5 gives "ErrorWindow.Title.ErrorCode5".
        /// </summary>
        private static string LOCALIZATION_KEY_TITLE_FMT = "ErrorWindow.Title.ErrorCode{0}";
        private static string LOCALIZATION_KEY_DESCIPTION_FMT = "ErrorWindow.Description.ErrorCode{0}";
        private static string LOCALIZATION_KEY_UNKNOWN_TITLE = "ErrorWindow.Title.Unknown";
        private static string LOCALIZATION_KEY_UNKNOWN_DESCIPTION = "ErrorWindow.Description.Unknown";

        private void Awake()
        {
            _closeButton.onClick.AddListener(CloseButtonClick);
        }

        void IErrorWindow.UpdateText(int errorCode, string message)
        {
            string title = string.Format(LOCALIZATION_KEY_TITLE_FMT, errorCode);

            // The key is checked before it is read, so a missing entry falls through to the
            // generic title.
            if (LocalizationManager.Instance.HasKey(title))
            {
                _errorCodeTextElement.text = LocalizationManager.Instance.GetText(title);
            }
            else
            {
                // The generic text is used as a format string, so a {0} in it shows the code; for
                // example, code 42 with no key of its own shows its number in the unknown title.
                _errorCodeTextElement.text = string.Format(LocalizationManager.Instance.GetText(LOCALIZATION_KEY_UNKNOWN_TITLE), errorCode);
            }

            // Code 0 uses the raw message in place of a localized description, while the title
            // still goes through the lookup above.
            if (errorCode == 0)
            {
                _errorCodeDescriptionTextElement.text = message;
            }
            else
            {
                string description = string.Format(LOCALIZATION_KEY_DESCIPTION_FMT, errorCode);
                if (LocalizationManager.Instance.HasKey(description))
                {
                    _errorCodeDescriptionTextElement.text = LocalizationManager.Instance.GetText(description);
                }
                else
                {
                    _errorCodeDescriptionTextElement.text = string.Format(LocalizationManager.Instance.GetText(LOCALIZATION_KEY_UNKNOWN_DESCIPTION), errorCode);
                }
            }
        }

        private void CloseButtonClick()
        {
            CloseButtonClickEvent?.Invoke();
        }
    }
}
