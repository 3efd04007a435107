/*
 * Login screen view that turns each configured auth button into a
 * ConnectViaServiceButtonClickEvent carrying that button's service type. Through IAuthView, the
 * owner decides which buttons are visible and in what order. The owner also brackets a login
 * attempt with StartServiceAuthLoading and FinishServiceAuthLoading, which lock every button and
 * toggle the loader on the chosen one.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BackOfficeSDK
{
    class AuthView : MonoBehaviour, IAuthView
    {
        [SerializeField]
		private AuthButtonView[] _authButtons;
        
        public event Action<string> ConnectViaServiceButtonClickEvent;

        void Awake()
        {			
            for(var i = 0; i < _authButtons.Length; ++i)
            {
                var item = _authButtons[i];
                // Declared inside the loop body, so each lambda keeps its own button's service
                // type.
                var connectServiceType = item.ServiceType;
                item.ButtonSelf.onClick.AddListener(() => ConnectViaServiceButtonClick(connectServiceType));
            }
        }

		private void ConnectViaServiceButtonClick(string serviceType)
        {
            if(ConnectViaServiceButtonClickEvent != null)
            {
                ConnectViaServiceButtonClickEvent(serviceType);
            }
        }

        void IAuthView.UpdateVisibility(bool value)
        {
            gameObject.SetActive(value);
        }

        void IAuthView.UpdateServiceButtonVisibility(List<string> supportedServicesTypes)
        {
            for(var i = 0; i < _authButtons.Length; ++i)
            {
                var button = _authButtons[i];
                // A button is shown only when its type appears in the list; listed types that
                // match no button are ignored.
                button.gameObject.SetActive(supportedServicesTypes.Contains(_authButtons[i].ServiceType));
            }

            // Moving each listed button to the last sibling, in list order, makes the sibling
            // order follow the list. For example, the list "b", "a" moves b to the end, then a
            // after it, and hidden buttons stay in front.
            for (var i = 0; i < supportedServicesTypes.Count; ++i)
            {
                var button = _authButtons.FirstOrDefault(x => x.ServiceType == supportedServicesTypes[i]);
                if(button != null )
                {
                    button.transform.SetAsLastSibling();
                }
            }
        }

        void IAuthView.StartServiceAuthLoading(string serviceType)
        {
            // Every button is locked, not just the one that is loading, so no other login can be
            // clicked until FinishServiceAuthLoading runs.
            this.EnableButtons(false);

            var authButtonView = GetAuthButtonViewByServiceType(serviceType);
            if(authButtonView != null)
            {
                authButtonView.StartLoading();
            }
        }

        void IAuthView.FinishServiceAuthLoading(string serviceType)
        {
            this.EnableButtons(true);

            var authButtonView = GetAuthButtonViewByServiceType(serviceType);
            if(authButtonView != null)
            {
                authButtonView.FinishLoading();
            }
        }
        
        /// <summary>
        /// Linear search that returns the first button with that type, or null when none match; the
        /// callers then skip the loader.
        /// </summary>
        AuthButtonView GetAuthButtonViewByServiceType(string serviceType)
        {
            for(var i = 0; i < _authButtons.Length; ++i)
            {
                if(_authButtons[i].ServiceType == serviceType)
                {
                    return _authButtons[i];
                }
            }
            return null;
        }		
		
		void EnableButtons(bool value)
		{
            for(var i = 0; i < _authButtons.Length; ++i)
			{
				_authButtons[i].ButtonSelf.interactable = value;
            }
		}
    }
}
