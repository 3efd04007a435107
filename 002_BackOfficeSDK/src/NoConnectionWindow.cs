/*
 * Offers a retry button, and a close button that the caller can hide; both clicks are raised as
 * events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    internal class NoConnectionWindow : Window, INoConnectionWindow
    {
        [SerializeField] private Button _retryButton;
        [SerializeField] private Button _closeButton;

        public event Action RetryButtonClickEvent;
        public event Action CloseButtonClickEvent;

        void INoConnectionWindow.SetCancelable(bool value)
        {
            // Hides the close button completely when the window is not cancelable, leaving retry
            // as the only choice.
            _closeButton.gameObject.SetActive(value);
        }

        private void Awake()
        {
            _retryButton.onClick.AddListener(RetryButtonClick);
            _closeButton.onClick.AddListener(CloseButtonClick);
        }

        private void RetryButtonClick()
        {
            RetryButtonClickEvent?.Invoke();
        }

        private void CloseButtonClick()
        {
            CloseButtonClickEvent?.Invoke();
        }
    }
}
