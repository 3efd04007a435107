/*
 * Shows the signed-in account's main window with its applications. The current application is
 * listed first under my apps. Every other application goes into my apps if the account is
 * registered for it, or into other apps if not, and each is marked installed or not by the
 * platform's user-apps service. The buttons lead to the settings or sign-out states, or hand an
 * application to the user-apps service.
 */
using System;
using System.Linq;

namespace BackOfficeSDK
{
    internal class MainWindowState : BaseWindowState
    {
        private IMainWindow _window;

        private InternalAccount _internalAccount;

        public MainWindowState()
        {
        }

        public override void OnEnterState(OverlayController overlay)
        {
            base.OnEnterState(overlay);
            // The account object is read once at entry and used by every later handler.
            _internalAccount = overlay.elrerioIdService.Account.internalAccount;
            _overlay.CurrentWindowManager.LoadWindow<IMainWindow>("MainWindow").Done(OnWindowLoaded);
            UpdateEmail(_internalAccount.email);
        }

        private void OnWindowLoaded(IMainWindow window)
        {
            _window = window;
            _window.Open();
            _window.SettingsButtonClickEvent += OnSettingsButtonClick;
            _window.SignOutButtonClickEvent += OnSigOutButtonClick;
            _window.OpenAppButtonClickEvent += OnOpenAppButtonClick;
            _window.InstallButtonClickEvent += OnInstallButtonClick;

            short currentAppId = _overlay.elrerioIdService.ApplicationId;
            // If the account has no application with the current id, FirstOrDefault yields null,
            // and the window receives that value.
            UserApplicationData currentApp = _internalAccount.applications.FirstOrDefault(a => a.id == currentAppId);
            _window.AddToMyApps(currentApp, ApplicationType.Current);

            for (int i = 0; i < _internalAccount.applications.Length; i++)
            {
                UserApplicationData userApp = _internalAccount.applications[i];
                if (userApp.id == _overlay.elrerioIdService.ApplicationId)
                {
                    // The current application is skipped because it was already added above.
                    continue;
                }

                ApplicationType appType = IsAppInstalled(userApp) ? ApplicationType.Installed : ApplicationType.NotInstalled;
                if (userApp.isRegistered)
                {
                    _window.AddToMyApps(userApp, appType);
                }
                else
                {
                    _window.AddToOtherApps(userApp, appType);
                }
            }
        }

        public override void OnExitState()
        {
            _window.SettingsButtonClickEvent -= OnSettingsButtonClick;
            _window.SignOutButtonClickEvent -= OnSigOutButtonClick;
            _window.OpenAppButtonClickEvent -= OnOpenAppButtonClick;
            _window.InstallButtonClickEvent -= OnInstallButtonClick;
            _window.Close();
            
            base.OnExitState();
            
            _exitPromise.Resolve();
        }

        private void OnSettingsButtonClick()
        {
            _overlay.Transition(new SettingsWindowState());
        }

        private void OnSigOutButtonClick()
        {
            _overlay.Transition(new SignOutWindowState());
        }

        private void OnOpenAppButtonClick(short appId)
        {
            // First throws if the id is not among the account's applications; the ids come from
            // entries this window added.
            UserApplicationData userApp = _internalAccount.applications.First(a => a.id == appId);
            _overlay.elrerioIdService.userAppsService.OpenApp(userApp);
        }

        private void OnInstallButtonClick(short appId)
        {
            UserApplicationData userApp = _internalAccount.applications.First(a => a.id == appId);
            _overlay.elrerioIdService.userAppsService.OpenApp(userApp);
        }

        private bool IsAppInstalled(UserApplicationData userApp)
        {
            return _overlay.elrerioIdService.userAppsService.IsAppInstalled(userApp);
        }
    }
}
