/*
 * Lists applications in two sections, "my" and "other", using one shared pool of views. Each
 * view's settings, sign-out, open and install clicks are forwarded as events from this window,
 * with a short app id where one applies. Open frees every view, so the caller repopulates both
 * sections after each opening.
 */
using System;
using UnityEngine;

namespace BackOfficeSDK
{
    internal class MainWindow : Window, IMainWindow
    {
        [SerializeField] private ApplicationView _viewAppPrefab;
        [SerializeField] private RectTransform _myGamesContainer;
        [SerializeField] private RectTransform _otherGamesContainer;

        /// <summary>
        /// A single pool serves both containers; a freed view can be reused under either parent,
        /// depending on which Add method asks for it.
        /// </summary>
        private ObjectPool<ApplicationView> _viewAppPool;

        public event Action SettingsButtonClickEvent;
        public event Action SignOutButtonClickEvent;
        public event Action<short> OpenAppButtonClickEvent;
        public event Action<short> InstallButtonClickEvent;

        public override void Open()
        {
            base.Open();
            // Frees every view from both sections, so neither list keeps entries from the last
            // showing.
            _viewAppPool.FreeAll();
        }

        void IMainWindow.AddToMyApps(UserApplicationData app, ApplicationType appType)
        {
            var viewApp = _viewAppPool.GetFreeOrCreateNew(_myGamesContainer);
            // The view gets both the app's data and the type that the caller chose for it.
            viewApp.SetAppData(app, appType);
        }

        void IMainWindow.AddToOtherApps(UserApplicationData app, ApplicationType appType)
        {
            var viewApp = _viewAppPool.GetFreeOrCreateNew(_otherGamesContainer);
            viewApp.SetAppData(app, appType);
        }

        private void Awake()
        {
            // The pool is created in Awake, so the Add methods and Open depend on Awake having
            // already run.
            _viewAppPool = new ObjectPool<ApplicationView>((p) => {
                var viewApp = Instantiate(_viewAppPrefab, p, false);
                // Each new view is wired once here, so a reused view keeps forwarding to this
                // window.
                viewApp.SettingsButtonClickEvent += SettingsButtonClick;
                viewApp.SignOutButtonClickEvent += SignOutButtonClick;
                viewApp.OpenAppButtonClickEvent += OpenAppButtonClick;
                viewApp.InstallButtonClickEvent += InstallButtonClick;
                return viewApp;
            });
        }

        private void SettingsButtonClick()
        {
            SettingsButtonClickEvent?.Invoke();
        }

        private void SignOutButtonClick()
        {
            SignOutButtonClickEvent?.Invoke();
        }

        private void OpenAppButtonClick(short appId)
        {
            OpenAppButtonClickEvent?.Invoke(appId);
        }

        private void InstallButtonClick(short appId)
        {
            InstallButtonClickEvent?.Invoke(appId);
        }
    }
}
