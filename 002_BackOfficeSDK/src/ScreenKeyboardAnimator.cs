/*
 * Sets two animator bools from InputManager's keyboard visibility and active input type, so at
 * most one of them is true at a time. It subscribes to the visibility event while enabled and
 * unsubscribes when disabled.
 */
using UnityEngine;

namespace BackOfficeSDK
{
    /// <summary>
    /// Runs animations for keyboards.
    /// </summary>
    internal class ScreenKeyboardAnimator : MonoBehaviour
    {
        private const string ANIMATOR_PARAMETER_NAME_EMAIL_VISIBLE = "EmailKeyboard";
        private const string ANIMATOR_PARAMETER_NAME_CODE_VISIBLE = "CodeKeyboard";

        [SerializeField]
        private Animator _animator;

        private void OnEnable()
        {
            InputManager.Instance.KeyboardVisibilityChangedEvent += OnKeyboardVisibilityChanged;
        }

        private void OnDisable()
        {
            // Instance would create a new manager if none exists, so HasInstance guards the
            // unsubscribe, for example while objects are being destroyed.
            if (InputManager.HasInstance())
            {
                InputManager.Instance.KeyboardVisibilityChangedEvent -= OnKeyboardVisibilityChanged;
            }
        }

        private void OnKeyboardVisibilityChanged()
        {
            bool isVisible = InputManager.Instance.IsKeyboardVisible;
            InputFieldType activeKeyboardType = InputManager.Instance.ActiveInputType;

            // A visible keyboard while the active type is Code sets EmailKeyboard false and
            // CodeKeyboard true; a hidden keyboard sets both false.
            _animator.SetBool(ANIMATOR_PARAMETER_NAME_EMAIL_VISIBLE, isVisible && activeKeyboardType == InputFieldType.Email);
            _animator.SetBool(ANIMATOR_PARAMETER_NAME_CODE_VISIBLE, isVisible && activeKeyboardType == InputFieldType.Code);
        }
    }
}
