/*
 * Holds the root canvas, exposes its header, body and service containers as parents for other
 * windows, and raises events for the quit button, the overlay button and the Escape key. While the
 * canvas is enabled, the input manager is enabled as well.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    internal class CanvasWindow : Window, ICanvasWindow
    {
        [SerializeField] private RectTransform _headerContainer;
        [SerializeField] private RectTransform _bodyContainer;
        [SerializeField] private RectTransform _serviceWindowsContainer;
        [SerializeField] private Button _quitButton;
        [SerializeField] private Button _overlayButton;

        [SerializeField] private GameObject _blackScreen;

        public event Action QuitButtonClickEvent;
        /// <summary>
        /// Raised from Update whenever Escape is pressed, and only while this component is enabled.
        /// </summary>
        public event Action EcsapeButtonClickEvent;
        public event Action OverlayButtonClickEvent;

        public RectTransform HeaderContainer => _headerContainer;
        public RectTransform BodyContainer => _bodyContainer;
        public RectTransform ServiceWindowsContainer => _serviceWindowsContainer;

        void ICanvasWindow.UpdateOverlayButtonVisibility(bool value)
        {
            _overlayButton.gameObject.SetActive(value);
        }

        void ICanvasWindow.UpdateBlackScreenVisibility(bool value)
        {
            // The black screen is optional in the prefab, so this call does nothing when it is not
            // assigned.
            if (_blackScreen != null)
                _blackScreen.SetActive(value);
        }

        private void Awake()
        {
            _quitButton.onClick.AddListener(QuitButtonClick);
            _overlayButton.onClick.AddListener(OverlayButtonClick);
        }

        private void OnEnable()
        {
            // Ties the input manager to the canvas: it is switched on whenever the canvas becomes
            // active.
            InputManager.Instance.enabled = true;
        }

        private void OnDisable()
        {
            // Unlike OnEnable, this checks that an instance exists before touching it.
            if(InputManager.HasInstance())
                InputManager.Instance.enabled = false;
        }

        private void QuitButtonClick()
        {
            QuitButtonClickEvent?.Invoke();
        }

        private void OverlayButtonClick()
        {
            OverlayButtonClickEvent?.Invoke();
        }

        private void Update()
        {
            // The key is polled once per frame.
            if (Input.GetKeyDown(KeyCode.Escape)) EcsapeButtonClickEvent?.Invoke();
        }
    }
}
