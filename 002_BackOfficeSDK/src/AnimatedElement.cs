/*
 * Shows or hides a UI element by setting the animator's "Visible" bool, leaving the transitions
 * themselves to the animator.
 */
using UnityEngine;

namespace BackOfficeSDK
{
    class AnimatedElement : MonoBehaviour
    {
        const string ANIMATION_PARAMETER_NAME_VISIBLE = "Visible";

        [SerializeField]
        private Animator _animator;

        public void Show()
        {
            _animator.SetBool(ANIMATION_PARAMETER_NAME_VISIBLE, true);
        }

        public void Hide()
        {
            _animator.SetBool(ANIMATION_PARAMETER_NAME_VISIBLE, false);
        }
    }
}
