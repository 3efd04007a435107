/*
 * Holds the sign-out submit button and its loader, and lets callers toggle the button's
 * interactivity and the loading indicator separately.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    /// <summary>
    /// Manages sign-out buttons state and appearance.
    /// </summary>
	internal class SignOutButtonsView : MonoBehaviour
    {
        public Button SubmitButton { get { return _submitButton; } }

        [SerializeField]
        private Button _submitButton;
        [SerializeField]
        private LoaderView _loaderView;

        public void ShowLoader()
        {
            _loaderView.ShowLoader();
        }

        public void HideLoader()
        {
            _loaderView.HideLoader();
        }

        /// <summary>
        /// Only the submit button is affected; the loader keeps its own state.
        /// </summary>
        public void EnableButtons(bool value)
        {
            _submitButton.interactable = value;
        }
    }
}
