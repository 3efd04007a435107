/*
 * A singleton, added on first use to DorberoIdUnityComponent's game object, that polls
 * TouchScreenKeyboard.visible every frame and raises an event only when it changes. It also holds
 * the active input type, which input fields set when they are enabled and listeners read when the
 * event fires.
 */
using System;
using UnityEngine;

namespace BackOfficeSDK
{
    /// <summary>
    /// Tracks the on-screen keyboard visibility and the active input type.
    /// </summary>
    internal class InputManager : MonoBehaviour
    {
        public static InputManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = DorberoIdUnityComponent.Instance.gameObject;
                    _instance = go.AddComponent<InputManager>();
                }
                return _instance;
            }
        }

        private static InputManager _instance;

        public event Action KeyboardVisibilityChangedEvent;

        public bool IsKeyboardVisible { get; private set; }

        public InputFieldType ActiveInputType { get; set; }

        /// <summary>
        /// Lets callers check for the manager without the Instance getter creating one.
        /// </summary>
        public static bool HasInstance()
        {
            return _instance != null;
        }

        private void Update()
        {
            UpdateKeyboardVisibility();
        }

        private void UpdateKeyboardVisibility()
        {
            // Comparing against the cached value means listeners hear about changes only, never
            // every frame.
            if (IsKeyboardVisible != TouchScreenKeyboard.visible)
            {
                IsKeyboardVisible = TouchScreenKeyboard.visible;
                KeyboardVisibilityChangedEvent?.Invoke();
            }
        }
    }
}
