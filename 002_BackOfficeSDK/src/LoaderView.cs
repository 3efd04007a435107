/*
 * Shows or hides a loading indicator by setting the animator's "Loading" bool.
 */
using UnityEngine;

namespace BackOfficeSDK
{
    class LoaderView : MonoBehaviour
    {
        const string ANIMATOR_PARAMETER_NAME_LOADING = "Loading";

        [SerializeField]
        private Animator _animator;

        public void ShowLoader()
        {
            _animator.SetBool(ANIMATOR_PARAMETER_NAME_LOADING, true);
        }

        public void HideLoader()
        {
            _animator.SetBool(ANIMATOR_PARAMETER_NAME_LOADING, false);
        }
    }
}
