// Stand-in for the Unity engine's layout groups (LayoutGroup, HorizontalOrVerticalLayoutGroup,
// HorizontalLayoutGroup, GridLayoutGroup), children aligned to the upper left: they size themselves from
// their children and place them, with the engine's arithmetic. A group lays out again when it is marked
// dirty, and when the count of its active children or its own size has changed since it last did.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Sizes a group from its active RectTransform children's layout elements and then sizes and
    /// places those children, with Unity's arithmetic for the upper-left alignment. Unlike Unity,
    /// rows and columns have no spacing, children are always size-controlled and unscaled, and the
    /// grid's constraint, start corner and start axis are fixed.
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        private static readonly List<LayoutGroup> Live = new List<LayoutGroup>();

        private RectOffset _padding = new RectOffset();
        private Vector2 _totalMinSize;
        private Vector2 _totalPreferredSize;
        private Vector2 _totalFlexibleSize;
        private readonly List<RectTransform> _rectChildren = new List<RectTransform>();
        private Vector2 _laidOutSize;

        public RectOffset padding
        {
            get { return _padding; }
            // Each set, of this and every other property in this file, marks the layout even when
            // the value is unchanged, where Unity marks it only when the new value differs.
            set { _padding = value; SetDirty(); }
        }

        protected RectTransform rectTransform { get { return transform as RectTransform; } }

        protected List<RectTransform> rectChildren { get { return _rectChildren; } }

        public virtual void CalculateLayoutInputHorizontal()
        {
            // Unity leaves out a child whose ILayoutIgnorer asks to be ignored; here every active
            // RectTransform child is laid out.
            _rectChildren.Clear();
            foreach (Transform child in transform)
            {
                var rect = child as RectTransform;
                if (rect != null && rect.gameObject.activeInHierarchy) _rectChildren.Add(rect);
            }
            _laidOutSize = rectTransform.rect.size;
        }

        public abstract void CalculateLayoutInputVertical();

        public virtual float minWidth { get { return _totalMinSize.x; } }

        public virtual float preferredWidth { get { return _totalPreferredSize.x; } }

        public virtual float flexibleWidth { get { return _totalFlexibleSize.x; } }

        public virtual float minHeight { get { return _totalMinSize.y; } }

        public virtual float preferredHeight { get { return _totalPreferredSize.y; } }

        public virtual float flexibleHeight { get { return _totalFlexibleSize.y; } }

        public virtual int layoutPriority { get { return 0; } }

        public abstract void SetLayoutHorizontal();

        public abstract void SetLayoutVertical();

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!Live.Contains(this)) Live.Add(this);
            SetDirty();
        }

        protected override void OnDisable()
        {
            Live.Remove(this);
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }

        // Lays out again when the active children or the size changed since the last layout, as the
        // engine's child and dimension change messages would make it; then runs the canvas update (the
        // engine's runs at the end of each frame) if something waits for it.
        private void LateUpdate()
        {
            MarkIfChanged();
            CanvasUpdateRegistry.UpdateIfPending();
        }

        internal void MarkIfChanged()
        {
            int count = 0;
            foreach (Transform child in transform)
                if (child is RectTransform && child.gameObject.activeInHierarchy) count++;
            if (count != _rectChildren.Count || rectTransform.rect.size != _laidOutSize) SetDirty();
        }

        // Marks each enabled group whose active children or size changed since its last layout.
        internal static void MarkChanged()
        {
            Live.RemoveAll(g => g == null);
            foreach (var g in Live.ToArray())
                if (g.IsActive()) g.MarkIfChanged();
        }

        protected float GetTotalMinSize(int axis) { return axis == 0 ? _totalMinSize.x : _totalMinSize.y; }

        protected float GetTotalPreferredSize(int axis) { return axis == 0 ? _totalPreferredSize.x : _totalPreferredSize.y; }

        protected float GetTotalFlexibleSize(int axis) { return axis == 0 ? _totalFlexibleSize.x : _totalFlexibleSize.y; }

        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
        {
            if (axis == 0)
            {
                _totalMinSize.x = totalMin;
                _totalPreferredSize.x = totalPreferred;
                _totalFlexibleSize.x = totalFlexible;
            }
            else
            {
                _totalMinSize.y = totalMin;
                _totalPreferredSize.y = totalPreferred;
                _totalFlexibleSize.y = totalFlexible;
            }
        }

        // Places the child pos from the group's left (axis 0) or top (axis 1) edge, with that size.
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            rect.SetInsetAndSizeFromParentEdge(axis == 0 ? RectTransform.Edge.Left : RectTransform.Edge.Top, pos, size);
        }

        protected void SetDirty()
        {
            // Unity puts the mark off to a later frame while a layout rebuild is running; this
            // stub marks at once.
            if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }
    }

    // Children in a row or column, each sized by its layout elements and stretched by the flexible room.
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        private bool _childForceExpandWidth = true;
        private bool _childForceExpandHeight = true;

        public bool childForceExpandWidth
        {
            get { return _childForceExpandWidth; }
            set { _childForceExpandWidth = value; SetDirty(); }
        }

        public bool childForceExpandHeight
        {
            get { return _childForceExpandHeight; }
            set { _childForceExpandHeight = value; SetDirty(); }
        }

        private void GetChildSizes(RectTransform child, int axis, out float min, out float preferred, out float flexible)
        {
            min = LayoutUtility.GetMinSize(child, axis);
            preferred = LayoutUtility.GetPreferredSize(child, axis);
            flexible = LayoutUtility.GetFlexibleSize(child, axis);
            if (axis == 0 ? _childForceExpandWidth : _childForceExpandHeight) flexible = Mathf.Max(flexible, 1f);
        }

        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            float combinedPadding = axis == 0 ? padding.horizontal : padding.vertical;
            float totalMin = combinedPadding, totalPreferred = combinedPadding, totalFlexible = 0f;
            bool alongOtherAxis = isVertical ^ (axis == 1);
            foreach (var child in rectChildren)
            {
                float min, preferred, flexible;
                GetChildSizes(child, axis, out min, out preferred, out flexible);
                if (alongOtherAxis)
                {
                    totalMin = Mathf.Max(min + combinedPadding, totalMin);
                    totalPreferred = Mathf.Max(preferred + combinedPadding, totalPreferred);
                    totalFlexible = Mathf.Max(flexible, totalFlexible);
                }
                else
                {
                    // Unity also adds the spacing between neighbouring children to these sums;
                    // here there is no spacing.
                    totalMin += min;
                    totalPreferred += preferred;
                    totalFlexible += flexible;
                }
            }
            SetLayoutInputForAxis(totalMin, Mathf.Max(totalMin, totalPreferred), totalFlexible, axis);
        }

        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            float size = axis == 0 ? rectTransform.rect.size.x : rectTransform.rect.size.y;
            float start = axis == 0 ? padding.left : padding.top;
            bool alongOtherAxis = isVertical ^ (axis == 1);
            if (alongOtherAxis)
            {
                float innerSize = size - (axis == 0 ? padding.horizontal : padding.vertical);
                foreach (var child in rectChildren)
                {
                    float min, preferred, flexible;
                    GetChildSizes(child, axis, out min, out preferred, out flexible);
                    SetChildAlongAxis(child, axis, start, Mathf.Clamp(innerSize, min, flexible > 0f ? size : preferred));
                }
                return;
            }
            float pos = start;
            float itemFlexibleMultiplier = 0f;
            float surplusSpace = size - GetTotalPreferredSize(axis);
            if (surplusSpace > 0f && GetTotalFlexibleSize(axis) > 0f) itemFlexibleMultiplier = surplusSpace / GetTotalFlexibleSize(axis);
            float minMaxLerp = 0f;
            if (GetTotalMinSize(axis) != GetTotalPreferredSize(axis))
                minMaxLerp = Mathf.Clamp01((size - GetTotalMinSize(axis)) / (GetTotalPreferredSize(axis) - GetTotalMinSize(axis)));
            foreach (var child in rectChildren)
            {
                float min, preferred, flexible;
                GetChildSizes(child, axis, out min, out preferred, out flexible);
                float childSize = Mathf.Lerp(min, preferred, minMaxLerp) + flexible * itemFlexibleMultiplier;
                SetChildAlongAxis(child, axis, pos, childSize);
                // Unity also moves on by the spacing; here the next child starts exactly where
                // this one ends.
                pos += childSize;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            CalcAlongAxis(0, false);
        }

        public override void CalculateLayoutInputVertical() { CalcAlongAxis(1, false); }

        public override void SetLayoutHorizontal() { SetChildrenAlongAxis(0, false); }

        public override void SetLayoutVertical() { SetChildrenAlongAxis(1, false); }
    }

    // Cells of one size in rows from the upper left, as many to a row as the width takes.
    public class GridLayoutGroup : LayoutGroup
    {
        private Vector2 _cellSize = new Vector2(100f, 100f);
        private Vector2 _spacing = Vector2.zero;

        public Vector2 cellSize
        {
            get { return _cellSize; }
            set { _cellSize = value; SetDirty(); }
        }

        public Vector2 spacing
        {
            get { return _spacing; }
            set { _spacing = value; SetDirty(); }
        }

        private int CellsPerRow(float width)
        {
            if (_cellSize.x + _spacing.x <= 0f) return int.MaxValue;
            return Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + _spacing.x + 0.001f) / (_cellSize.x + _spacing.x)));
        }

        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            int preferredColumns = Mathf.CeilToInt(Mathf.Sqrt(rectChildren.Count));
            SetLayoutInputForAxis(
                padding.horizontal + _cellSize.x,
                padding.horizontal + (_cellSize.x + _spacing.x) * preferredColumns - _spacing.x,
                -1f, 0);
        }

        public override void CalculateLayoutInputVertical()
        {
            int rows = Mathf.CeilToInt(rectChildren.Count / (float)CellsPerRow(rectTransform.rect.size.x));
            float minSpace = padding.vertical + (_cellSize.y + _spacing.y) * rows - _spacing.y;
            SetLayoutInputForAxis(minSpace, minSpace, -1f, 1);
        }

        // Sizes every cell when called for the width, and places them when called for the height.
        public override void SetLayoutHorizontal()
        {
            foreach (var rect in rectChildren)
            {
                rect.anchorMin = Vector2.up;
                rect.anchorMax = Vector2.up;
                rect.sizeDelta = _cellSize;
            }
        }

        public override void SetLayoutVertical()
        {
            int perRow = Mathf.Clamp(CellsPerRow(rectTransform.rect.size.x), 1, Mathf.Max(1, rectChildren.Count));
            for (int i = 0; i < rectChildren.Count; i++)
            {
                SetChildAlongAxis(rectChildren[i], 0, padding.left + (_cellSize.x + _spacing.x) * (i % perRow), _cellSize.x);
                SetChildAlongAxis(rectChildren[i], 1, padding.top + (_cellSize.y + _spacing.y) * (i / perRow), _cellSize.y);
            }
        }
    }
}
