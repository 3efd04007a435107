// Stand-in for the Unity engine's ScrollRect: the content moved inside the viewport. The normalized
// positions are worked out from the content's and the viewport's bounds as the engine does (0 at the
// left or bottom edge, 1 at the right or top), setting one moves the content, and onValueChanged tells
// the new position in the frame after it changed. With no content (a scene would wire one) the position
// is kept as set.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [SelectionBase]
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        private Bounds _contentBounds;
        private Bounds _viewBounds;
        private Bounds _prevContentBounds;
        private Bounds _prevViewBounds;
        private Vector2 _prevPosition;
        private Vector2 _heldPosition;

        public RectTransform content { get; set; }

        public RectTransform viewport { get; set; }

        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        protected RectTransform viewRect { get { return viewport != null ? viewport : transform as RectTransform; } }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                SetNormalizedPosition(value.x, 0);
                SetNormalizedPosition(value.y, 1);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalizedPosition(0); }
            set { SetNormalizedPosition(value, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalizedPosition(1); }
            set { SetNormalizedPosition(value, 1); }
        }

        private float GetNormalizedPosition(int axis)
        {
            if (content == null) return _heldPosition[axis];
            UpdateBounds();
            float contentSize = _contentBounds.size[axis], viewSize = _viewBounds.size[axis];
            if (contentSize <= viewSize || Mathf.Approximately(contentSize, viewSize))
                return _viewBounds.min[axis] > _contentBounds.min[axis] ? 1f : 0f;
            return (_viewBounds.min[axis] - _contentBounds.min[axis]) / (contentSize - viewSize);
        }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (content == null)
            {
                _heldPosition[axis] = value;
                return;
            }
            Canvas.ForceUpdateCanvases();
            UpdateBounds();
            float hiddenLength = _contentBounds.size[axis] - _viewBounds.size[axis];
            float contentBoundsMinPosition = _viewBounds.min[axis] - value * hiddenLength;
            Vector3 localPosition = content.localPosition;
            float newPosition = localPosition[axis] + contentBoundsMinPosition - _contentBounds.min[axis];
            if (Mathf.Abs(localPosition[axis] - newPosition) <= 0.01f) return;
            localPosition[axis] = newPosition;
            content.localPosition = localPosition;
            UpdateBounds();
        }

        // The viewport's and the content's rectangles in the viewport's space; a content smaller than the
        // viewport counts as the viewport's size, placed by its pivot.
        private void UpdateBounds()
        {
            var view = viewRect;
            Canvas.PlaceRoots();
            Rect vr = view.rect;
            _viewBounds = new Bounds(vr.center, vr.size);
            if (content == null) return;
            var corners = new Vector3[4];
            content.GetWorldCorners(corners);
            var bounds = new Bounds(view.InverseTransformPoint(corners[0]), Vector3.zero);
            for (int i = 1; i < 4; i++) bounds.Encapsulate(view.InverseTransformPoint(corners[i]));
            Vector3 size = bounds.size, center = bounds.center;
            Vector2 pivot = content.pivot;
            Vector3 excess = _viewBounds.size - size;
            if (excess.x > 0f)
            {
                center.x -= excess.x * (pivot.x - 0.5f);
                size.x = _viewBounds.size.x;
            }
            if (excess.y > 0f)
            {
                center.y -= excess.y * (pivot.y - 0.5f);
                size.y = _viewBounds.size.y;
            }
            _contentBounds = new Bounds(center, size);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateBounds();
            UpdatePrevData();
        }

        /// <summary>
        /// Unlike the engine's ScrollRect, whose LateUpdate also moves the content by its velocity
        /// and elasticity and updates its scrollbars, this one only reports a change of bounds or
        /// position through onValueChanged.
        /// </summary>
        protected virtual void LateUpdate()
        {
            if (content == null) return;
            UpdateBounds();
            if (_viewBounds != _prevViewBounds || _contentBounds != _prevContentBounds || content.anchoredPosition != _prevPosition)
            {
                onValueChanged.Invoke(normalizedPosition);
                UpdatePrevData();
            }
        }

        private void UpdatePrevData()
        {
            _prevPosition = content != null ? content.anchoredPosition : Vector2.zero;
            _prevViewBounds = _viewBounds;
            _prevContentBounds = _contentBounds;
        }
    }
}
