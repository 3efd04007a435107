/*
 * Displays one user application card. SetAppData stores the data, fills the title, shows the logo
 * when the app is registered, activates one skin by application type and hands the icon URL to the
 * icon view. Button clicks become events, and the open and install events carry the stored
 * application's id.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    class ApplicationView : MonoBehaviour
    {
        /// <summary>
        /// Read by the open and install click handlers, so SetAppData must run before either of
        /// those buttons is clicked.
        /// </summary>
        private UserApplicationData _data;

        [SerializeField] private Button _settingsButton;
        [SerializeField] private Button _signOutButton;

        [SerializeField] private Button _openAppButton;
        [SerializeField] private Button _installButton;

        [SerializeField] private Text _textElement;
        
        [SerializeField] private GameObject _dorberoIdLogo;
        
        /// <summary>
        /// Indexed by the integer value of ApplicationType, and only the entry at that index is
        /// activated.
        /// </summary>
        [SerializeField] private GameObject[] _skins;

        [SerializeField] private ApplicationIconView _iconView;

        public event Action SettingsButtonClickEvent;
        public event Action SignOutButtonClickEvent;

        public event Action<short> OpenAppButtonClickEvent;
        public event Action<short> InstallButtonClickEvent;

        void Awake()
        {
            _settingsButton.onClick.AddListener(() =>
            {
                if (SettingsButtonClickEvent != null)
                {
                    SettingsButtonClickEvent();
                }
            });
            
            _signOutButton.onClick.AddListener(() =>
            {
                if (SignOutButtonClickEvent != null)
                {
                    SignOutButtonClickEvent();
                }
            });

            _openAppButton.onClick.AddListener(() =>
            {
                if (OpenAppButtonClickEvent != null)
                {
                    OpenAppButtonClickEvent(_data.id);
                }
            });
            
            _installButton.onClick.AddListener(() =>
            {
                if (InstallButtonClickEvent != null)
                {
                    InstallButtonClickEvent(_data.id);
                }
            });
        }

        public void SetAppData(UserApplicationData data, ApplicationType type)
        {
            _data = data;
            _textElement.text = _data.title;
            _dorberoIdLogo.SetActive(_data.isRegistered);

            // Example: with three skins and a type value of 1, skins 0 and 2 are hidden and skin 1
            // is shown; a type value outside the array hides every skin.
            for (var i = 0; i < _skins.Length; ++i)
            {
                _skins[i].SetActive(i == (int) type);
            }
            _iconView.SetIconUrl(data.iconUrl);
        }
    }
}
