// Stand-in for the Unity engine's auto layout: the layout interfaces, LayoutElement, LayoutUtility and
// LayoutRebuilder. A rebuild works as the engine's does: the layout root's elements compute their sizes
// bottom-up and its controllers place their children top-down, width first, then height.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();

        void CalculateLayoutInputVertical();

        float minWidth { get; }

        float preferredWidth { get; }

        float flexibleWidth { get; }

        float minHeight { get; }

        float preferredHeight { get; }

        float flexibleHeight { get; }

        int layoutPriority { get; }
    }

    public interface ILayoutController
    {
        void SetLayoutHorizontal();

        void SetLayoutVertical();
    }

    public interface ILayoutGroup : ILayoutController { }

    public static class LayoutUtility
    {
        public static float GetMinSize(RectTransform rect, int axis)
        {
            return axis == 0 ? GetLayoutProperty(rect, e => e.minWidth) : GetLayoutProperty(rect, e => e.minHeight);
        }

        public static float GetPreferredSize(RectTransform rect, int axis)
        {
            return axis == 0
                ? Mathf.Max(GetLayoutProperty(rect, e => e.minWidth), GetLayoutProperty(rect, e => e.preferredWidth))
                : Mathf.Max(GetLayoutProperty(rect, e => e.minHeight), GetLayoutProperty(rect, e => e.preferredHeight));
        }

        public static float GetFlexibleSize(RectTransform rect, int axis)
        {
            return axis == 0 ? GetLayoutProperty(rect, e => e.flexibleWidth) : GetLayoutProperty(rect, e => e.flexibleHeight);
        }

        // The value of the enabled layout elements of the highest priority that set it (not negative);
        // among several of that priority, the largest; 0 if none does.
        private static float GetLayoutProperty(RectTransform rect, Func<ILayoutElement, float> property)
        {
            float value = 0f;
            int maxPriority = int.MinValue;
            foreach (var e in rect.GetComponents<ILayoutElement>())
            {
                var b = e as Behaviour;
                if (b != null && !b.isActiveAndEnabled) continue;
                int priority = e.layoutPriority;
                float v = property(e);
                if (priority < maxPriority || v < 0f) continue;
                if (priority > maxPriority || v > value) value = v;
                maxPriority = priority;
            }
            return value;
        }
    }

    // Overrides the sizes that the layout reads from the object's other elements; only the minimum width
    // is set here, the rest are left to them.
    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : EventSystems.UIBehaviour, ILayoutElement
    {
        private float _minWidth = -1f;

        public virtual float minWidth
        {
            get { return _minWidth; }
            set
            {
                if (_minWidth == value) return;
                _minWidth = value;
                if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
            }
        }

        public virtual float minHeight { get { return -1f; } }

        public virtual float preferredWidth { get { return -1f; } }

        public virtual float preferredHeight { get { return -1f; } }

        public virtual float flexibleWidth { get { return -1f; } }

        public virtual float flexibleHeight { get { return -1f; } }

        public virtual int layoutPriority { get { return 1; } }

        public virtual void CalculateLayoutInputHorizontal() { }

        public virtual void CalculateLayoutInputVertical() { }
    }

    public class LayoutRebuilder
    {
        private static readonly List<RectTransform> Pending = new List<RectTransform>();

        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) return;
            Canvas.PlaceRoots();
            Rebuild(layoutRoot);
        }

        // Marks the layout root above the rectangle (its topmost ancestor in an unbroken chain of layout
        // groups) for a rebuild at the next canvas update.
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
            if (rect == null) return;
            var root = rect;
            while (true)
            {
                var parent = root.parent as RectTransform;
                if (Enabled<ILayoutGroup>(parent).Count == 0) break;
                root = parent;
            }
            if (root == rect && Enabled<ILayoutController>(root).Count == 0) return;
            if (!Pending.Contains(root)) Pending.Add(root);
        }

        internal static bool HasPending { get { return Pending.Count > 0; } }

        internal static void RebuildPending()
        {
            var roots = Pending.ToArray();
            Pending.Clear();
            foreach (var r in roots)
                if (r != null && r.gameObject.activeInHierarchy) Rebuild(r);
        }

        private static void Rebuild(RectTransform root)
        {
            Calculate(root, e => e.CalculateLayoutInputHorizontal());
            Control(root, c => c.SetLayoutHorizontal());
            Calculate(root, e => e.CalculateLayoutInputVertical());
            Control(root, c => c.SetLayoutVertical());
        }

        private static List<T> Enabled<T>(RectTransform rect) where T : class
        {
            var list = new List<T>();
            if (rect == null) return list;
            foreach (var c in rect.GetComponents<T>())
            {
                var b = c as Behaviour;
                if (b == null || b.isActiveAndEnabled) list.Add(c);
            }
            return list;
        }

        // Children first: a group's size comes from its children's.
        private static void Calculate(RectTransform rect, Action<ILayoutElement> action)
        {
            if (rect == null || !rect.gameObject.activeInHierarchy) return;
            var elements = Enabled<ILayoutElement>(rect);
            if (Enabled<ILayoutGroup>(rect).Count > 0)
            {
                foreach (Transform child in rect) Calculate(child as RectTransform, action);
            }
            foreach (var e in elements) action(e);
        }

        // Parents first: a group places its children, which then place theirs.
        private static void Control(RectTransform rect, Action<ILayoutController> action)
        {
            if (rect == null || !rect.gameObject.activeInHierarchy) return;
            var controllers = Enabled<ILayoutController>(rect);
            if (controllers.Count == 0) return;
            foreach (var c in controllers) action(c);
            foreach (Transform child in rect) Control(child as RectTransform, action);
        }
    }
}
