/*
 * Lists the player's linked login services as buttons, with one pool of reusable button views per
 * service type, and turns clicks into link and unlink events for whoever subscribes. Awake builds
 * the pools from the inspector's pairs of type and prefab. Open frees every button, and
 * UpdateServices then lays them out again. AddService, RemoveService and the loading calls find a
 * button by the exact UserServiceData instance it shows, and null stands for a type's empty link
 * button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    internal class SettingsWindow : Window, ISettingsWindow
    {
        #region ---------- Properties ----------

        public event Action<string> LinkServiceButtonClickEvent;
        public event Action<UserServiceData> UnlinkServiceButtonClickEvent;

        #endregion

        #region ---------- Unity Fields ----------

        [SerializeField]
        private Text _appTextElement;

        [SerializeField]
        private ApplicationIconView _iconView;

        [SerializeField]
        private ServiceButtonPrefabInfo[] _serviceButtonPrefabInfos;

        [SerializeField]
        private RectTransform _buttonsContainer;

        #endregion

        #region ---------- Private Fields ----------

        /// <summary>
        /// Parallel to _serviceButtonPrefabInfos by index and filled in Awake, so it is null until
        /// the component has woken.
        /// </summary>
        private ServiceButtonsPool[] _serviceButtonsPools;

        #endregion

        #region ---------- Public Methods ----------

        public override void Open()
        {
            base.Open();
            // Every button is released on each open, even when the window was already open, so
            // UpdateServices starts from an unused pool.
            for (int i = 0; i < _serviceButtonsPools.Length; i++)
            {
                _serviceButtonsPools[i].FreeAll();
            }
        }

        void ISettingsWindow.UpdateMyApp(UserApplicationData myApp)
        {
            _appTextElement.text = myApp.title;
            _iconView.SetIconUrl(myApp.iconUrl);
        }

        void ISettingsWindow.UpdateServices(List<UserServiceData> services, List<string> supportedServiceTypes)
        {
            // Types are visited in the given order and each button is moved to the end of the
            // container, so the on-screen order follows supportedServiceTypes and then the order
            // of services. Example: supported types A and B, with two linked A services and none
            // of B, gives A1, A2 and one empty B button.
            for (int i = 0; i < supportedServiceTypes.Count; i++)
            {
                var serviceType = supportedServiceTypes[i];
                var pool = _serviceButtonsPools.FirstOrDefault(x => x.serviceType == serviceType);
                if (pool != null)
                {
                    var myServices = services.Where(x => serviceType.Equals(x.type)).ToList();
                    if (myServices.Count == 0)
                    {
                        var button = pool.GetFreeOrCreateNew(_buttonsContainer);
                        // A null service is the unlinked state, and later lookups with null find
                        // this button again.
                        button.UpdateService(null);
                        button.transform.SetAsLastSibling();
                    }
                    else
                    {
                        for (int j = 0; j < myServices.Count; j++)
                        {
                            var button = pool.GetFreeOrCreateNew(_buttonsContainer);
                            button.UpdateService(myServices[j]);
                            button.transform.SetAsLastSibling();
                        }
                    }
                }
            }
        }

        void ISettingsWindow.AddService(UserServiceData service)
        {
            // Fills the type's empty button with the newly linked service, so that button stops
            // being the link button.
            var button = GetButtonView(service.type, null);
            button.UpdateService(service);
        }

        void ISettingsWindow.RemoveService(UserServiceData service)
        {
            var pool = GetButtonsPool(service.type);
            var button = GetButtonView(service.type, service);
            // With more than one active button, the removed one goes back to the pool. The last
            // one is kept and reset to empty, so a link button always remains for that type.
            if (pool.GetActiveObjectsCount() > 1)
            {
                pool.FreeObject(button);
            }
            else
            {
                button.UpdateService(null);
            }
        }

        void ISettingsWindow.StartLinkLoading(string serviceType)
        {
            var button = GetButtonView(serviceType, null);
            button.ShowLoader();
            // Every button in every pool stays disabled until the matching Finish call, which
            // blocks a second link or unlink in the meantime.
            EnableButtons(false);
        }

        void ISettingsWindow.FinishLinkLoading(string serviceType)
        {
            var button = GetButtonView(serviceType, null);
            button.HideLoader();
            EnableButtons(true);
        }

        void ISettingsWindow.StartUnlinkLoading(UserServiceData service)
        {
            var button = GetButtonView(service.type, service);
            button.ShowLoader();
            EnableButtons(false);
        }

        void ISettingsWindow.FinishUnlinkLoading(UserServiceData service)
        {
            var button = GetButtonView(service.type, service);
            button.HideLoader();
            EnableButtons(true);
        }

        #endregion

        #region ---------- Private Methods ----------

        private void Awake()
        {
            _serviceButtonsPools = new ServiceButtonsPool[_serviceButtonPrefabInfos.Length];
            for (int i = 0; i < _serviceButtonPrefabInfos.Length; i++)
            {
                var serviceType = _serviceButtonPrefabInfos[i].type;
                var prefab = _serviceButtonPrefabInfos[i].prefab;
                // serviceType and prefab are declared inside the loop, so each factory lambda
                // captures its own pair rather than the last iteration's values.
                _serviceButtonsPools[i] = new ServiceButtonsPool(serviceType, parent =>
                {
                    var newButton = Instantiate(prefab, parent, false);
                    newButton.LinkButtonClickEvent += () => LinkButtonClick(serviceType);
                    newButton.UnlinkButtonClickEvent += UnlinkButtonClick;
                    return newButton;
                });
            }
        }

        private ServiceButtonView GetButtonView(string serviceType, UserServiceData serviceData)
        {
            var pool = GetButtonsPool(serviceType);
            // The casts to object force a reference comparison, so the match is on the exact
            // instance given to UpdateService, not on equal contents. A null serviceData finds the
            // button in the empty state.
            return pool.FindActiveObject(a => (object)a.ServiceData == (object)serviceData);
        }

        private ServiceButtonsPool GetButtonsPool(string serviceType)
        {
            for (int i = 0; i < _serviceButtonsPools.Length; i++)
            {
                if (_serviceButtonsPools[i].serviceType == serviceType)
                {
                    return _serviceButtonsPools[i];
                }
            }
            // Null when no prefab was configured for the type.
            return null;
        }

        private void LinkButtonClick(string serviceType)
        {
            if (LinkServiceButtonClickEvent != null)
            {
                LinkServiceButtonClickEvent(serviceType);
            }
        }

        private void UnlinkButtonClick(UserServiceData service)
        {
            if (UnlinkServiceButtonClickEvent != null)
            {
                UnlinkServiceButtonClickEvent(service);
            }
        }

        private void EnableButtons(bool value)
        {
            for (int i = 0; i < _serviceButtonsPools.Length; i++)
            {
                foreach (var button in _serviceButtonsPools[i].GetAll())
                {
                    button.EnableButtons(value);
                }
            }
        }

        #endregion

        #region ---------- Private Classes ----------

        [Serializable]
        private class ServiceButtonPrefabInfo
        {
            public string type;
            public ServiceButtonView prefab;
        }

        #endregion
    }
}
