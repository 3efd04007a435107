/*
 * Shows one outside service's link state on a button and turns clicks into link or unlink
 * requests. UpdateService stores the service data and sets the animator's "Linked" bool, where
 * null data means the service is not linked. LinkService raises its event only while no data is
 * held, and UnlinkService only while data is held, passing that data on. The submit and loading
 * states are separate animator bools, and ShowLoader and HideLoader also switch the loader view.
 */
using System;
using BackOfficeSDK;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    internal class ServiceButtonView : MonoBehaviour
    {        
        public UserServiceData ServiceData { get; private set; }

        const string ANIMATOR_PARAMETER_NAME_LINKED = "Linked";
        const string ANIMATOR_PARAMETER_NAME_SUBMIT = "Submit";
        const string ANIMATOR_PARAMETER_NAME_LOADING = "Loading";

        [SerializeField]
        private Text _nameTextElement;
        [SerializeField]
        private Text _unlinkTextElement;

        [SerializeField]
        private Animator _animator;
        [SerializeField]
        private LoaderView _loaderView;

        [SerializeField]
        private string _localizationKeyUnlink;

        public event Action LinkButtonClickEvent;
        public event Action<UserServiceData> UnlinkButtonClickEvent;

        /// <summary>
        /// Null means the service is not linked: only the animator flag changes then, and both
        /// texts keep whatever they last showed.
        /// </summary>
        public void UpdateService(UserServiceData serviceData)
        {
            ServiceData = serviceData;

            // Update UI
            if (serviceData != null)
            {

                _nameTextElement.text = serviceData.userName;

                // Set localized text with user name placeholder.
                string unlinkText = LocalizationManager.Instance.GetText(_localizationKeyUnlink);
                // The localized string is a format pattern whose {0} takes the user name, so
                // "Unlink {0}" with user name "player1" becomes "Unlink player1".
                _unlinkTextElement.text = string.Format(unlinkText, serviceData.userName);

                _animator.SetBool(ANIMATOR_PARAMETER_NAME_LINKED, true);
            }
            else
            {
                _animator.SetBool(ANIMATOR_PARAMETER_NAME_LINKED, false);
            }
        }

        public void ShowSubmitButtons()
        {
            _animator.SetBool(ANIMATOR_PARAMETER_NAME_SUBMIT, true);
        }

        public void HideSubmitButtons()
        {
            _animator.SetBool(ANIMATOR_PARAMETER_NAME_SUBMIT, false);
        }

        public void ShowLoader()
        {
            _animator.SetBool(ANIMATOR_PARAMETER_NAME_LOADING, true);
            _loaderView.ShowLoader();
        }

        public void HideLoader()
        {
            _animator.SetBool(ANIMATOR_PARAMETER_NAME_LOADING, false);
            _loaderView.HideLoader();
        }

        public void LinkService()
        {
            // The null check keeps link and unlink exclusive: a linked button never raises the
            // link event.
            if (ServiceData == null)
            {
                LinkButtonClickEvent?.Invoke();
            }
        }

        public void UnlinkService()
        {
            if (ServiceData != null)
            {
                UnlinkButtonClickEvent?.Invoke(ServiceData);
            }
        }

        public void EnableButtons(bool value)
        {
        }
    }
}
