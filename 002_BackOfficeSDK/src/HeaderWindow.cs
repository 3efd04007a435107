/*
 * Header strip with back and quit buttons that raise events, and a label that shows the current
 * email with an animation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    internal class HeaderWindow : Window, IHeaderWindow
    {
        [SerializeField] private Button _backButton;
        [SerializeField] private Button _quitButton;
        [SerializeField] private Text _emailTextElement;
        [SerializeField] private AnimatedElement _emailAnimatedElement;

        public event Action BackButtonClickEvent;
        public event Action QuitButtonClickEvent;

        void IHeaderWindow.UpdateEmail(string email)
        {
            _emailTextElement.text = email;
            // The text is set before Show, so the animation reveals the new email and not the old
            // one.
            _emailAnimatedElement.Show();
        }

        void IHeaderWindow.HideEmail()
        {
            // Only the animation is hidden, and the label text stays as it was.
            _emailAnimatedElement.Hide();
        }

        /// <summary>
        /// Show and hide only change whether the button can be clicked; the button itself stays on
        /// screen.
        /// </summary>
        void IHeaderWindow.ShowBackButton()
        {
            _backButton.interactable = true;
        }

        void IHeaderWindow.HideBackButton()
        {
            _backButton.interactable = false;
        }

        private void Awake()
        {
            _backButton.onClick.AddListener(BackButtonClick);
            _quitButton.onClick.AddListener(QuitButtonClick);
        }

        private void BackButtonClick()
        {
            BackButtonClickEvent?.Invoke();
        }

        private void QuitButtonClick()
        {
            QuitButtonClickEvent?.Invoke();
        }
    }
}
