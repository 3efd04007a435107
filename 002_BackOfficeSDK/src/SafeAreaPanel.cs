using UnityEngine;

namespace BackOfficeSDK
{
    /// <summary>
    /// The 'safe area' is the area of the device's screen that is guaranteed to be visible to the user. 
    /// If a part of the Unity Canvas lies outside the safe area, it might be obscured by the 
    /// device's features such the notch on iPhone X.
    /// </summary>
    internal class SafeAreaPanel : MonoBehaviour
    {
        /// <summary>
        /// SafeArea transform.
        /// </summary>
        private RectTransform _rectTransform;

        [Header("Debug")]
        [SerializeField] private Rect _debugSafeArea;
        [SerializeField] private ScreenOrientation _debugOrientation;
        [SerializeField] private float _debugWidth;
        [SerializeField] private float _debugHeight;

        /// <summary>
        /// Properties are manually set here to let us work with multiple SafeArea instances on a single canvas.
        /// </summary>
        [SerializeField] private bool _conformLeftLsr = true;
        [SerializeField] private bool _conformLeftLsl = true;
        [SerializeField] private bool _conformRightLsr = true;
        [SerializeField] private bool _conformRightLsl = true;
        [SerializeField] private bool _conformTop = true;
        [SerializeField] private bool _conformBottom = true;

        private Rect _lastSafeArea = new Rect(0, 0, 0, 0);
        private Vector2Int _lastScreenSize = new Vector2Int(0, 0);
        private ScreenOrientation _lastOrientation = ScreenOrientation.AutoRotation;

        private void Awake()
        {
            _rectTransform = GetComponent<RectTransform>();
            if (_rectTransform == null)
            {
                Debug.LogError("Cannot apply safe area - no RectTransform found on " + name);
                Destroy(gameObject);
                return;
            }

            Refresh();
        }

        private void Update() => Refresh();

        /// <summary>
        /// Only used for debug.
        /// </summary>
        [ContextMenu("Apply Debug Values")]
        public void ApplyDebugValues()
        {
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }

            ApplySafeArea(_debugSafeArea, _debugOrientation, _debugWidth, _debugHeight);
        }

        /// <summary>
        /// Refresh and update safe area.
        /// </summary>
        private void Refresh()
        {
            Rect safeArea = Screen.safeArea;

            if (safeArea != _lastSafeArea ||
                Screen.width != _lastScreenSize.x ||
                Screen.height != _lastScreenSize.y ||
                Screen.orientation != _lastOrientation)
            {
                // Update cached values
                _lastSafeArea = safeArea;
                _lastScreenSize.x = Screen.width;
                _lastScreenSize.y = Screen.height;
                _lastOrientation = Screen.orientation;

                // Apply new safe area
                ApplySafeArea(safeArea, Screen.orientation, Screen.width, Screen.height);
            }
        }

        /// <summary>
        /// Apply safe area.
        /// </summary>
        /// <param name="safeArea">Rectangle representing the safe area in pixel coordinates.</param>
        /// <param name="orientation">Screen orientation.</param>
        /// <param name="screenWidth">Screen width.</param>
        /// <param name="screenHeight">Screen height.</param>
        private void ApplySafeArea(Rect safeArea, ScreenOrientation orientation, float screenWidth, float screenHeight)
        {
            RectTransform canvasTransform = transform.root.GetComponent<RectTransform>();
            Vector2 size = canvasTransform.sizeDelta;

            var minLeft = 0f;
            var minBottom = 0f;
            var maxRight = 0f;
            var minTop = 0f;

            // iPhone X - "Call Forwarding" and "Do not disturb" (in landscape orientation)
            if (_conformLeftLsr && orientation == ScreenOrientation.LandscapeRight)
            {
                minLeft = Mathf.CeilToInt(safeArea.xMin * size.x / screenWidth);
            }

            // iPhone X - "Do not disturb" (in landscape orientation)
            if (_conformLeftLsl && orientation == ScreenOrientation.LandscapeLeft)
            {
                minLeft = Mathf.CeilToInt(safeArea.xMin * size.x / screenWidth);
            }

            // iPhone X - signal, wi-fi and battery (in landscape orientation)
            if (_conformRightLsr && orientation == ScreenOrientation.LandscapeRight)
            {
                maxRight = Mathf.CeilToInt((safeArea.xMax - screenWidth) * size.x / screenWidth);
            }

            // iPhone X - signal, wi-fi and battery (in landscape orientation)
            if (_conformRightLsl && orientation == ScreenOrientation.LandscapeLeft)
            {
                maxRight = Mathf.CeilToInt((safeArea.xMax - screenWidth) * size.x / screenWidth);
            }

            // iPhone X - home bar
            if (_conformBottom)
            {
                minBottom = Mathf.CeilToInt(safeArea.yMin * size.y / screenHeight);
            }

            // iPhone X - sensor area
            if (_conformTop)
            {
                minTop = Mathf.CeilToInt((safeArea.yMax - screenHeight) * size.y / screenHeight);
            }

            _rectTransform.offsetMin = new Vector2(minLeft, minBottom);
            _rectTransform.offsetMax = new Vector2(maxRight, minTop);
        }
    }
}
