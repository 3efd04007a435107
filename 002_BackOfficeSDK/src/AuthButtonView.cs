/*
 * Holds the Inspector-set service type and button for one login option. It also drives an optional
 * loader; with no LoaderView assigned, StartLoading and FinishLoading do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    class AuthButtonView : MonoBehaviour
    {
        /// <summary>
        /// AuthView compares this string with service types to find, show and order buttons.
        /// </summary>
        [SerializeField]
        private string _serviceType;

        [SerializeField]
        private Button _button;

        [SerializeField]
        private LoaderView _loaderView;

        public string ServiceType
        {
            get { return _serviceType; }
        }

        public Button ButtonSelf
        {
            get { return _button; }
        }

        public void StartLoading()
        {
            if(_loaderView != null)
            {
                _loaderView.ShowLoader();
            }
        }

        public void FinishLoading()
        {
            if(_loaderView != null)
            {
                _loaderView.HideLoader();
            }
        }
    }
}
