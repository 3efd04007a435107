// Stand-in for the Unity engine's Graphic: the base of the UI's visible components (colour, material,
// raycast target, dirty flags). Late in each frame, after the layout, a graphic whose vertices are dirty
// builds its mesh as the engine does (OnPopulateMesh, then the IMeshModifier components of its object);
// the mesh is not drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private static Material _defaultGraphicMaterial;

        private Material _material;
        private Color _color = Color.white;
        private bool _vertsDirty;
        private UnityAction _onDirtyVertices;

        public virtual Material material
        {
            get { return _material ?? (_defaultGraphicMaterial ?? (_defaultGraphicMaterial = new Material { name = "Default UI Material" })); }
            set { _material = value; }
        }

        public virtual Color color
        {
            get { return _color; }
            set { Change(ref _color, value); }
        }

        public virtual bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public Canvas canvas { get { return Canvas.Of(transform); } }

        // Sets the field; if that changed it, marks the vertices dirty, and the layout too if asked.
        internal void Change<T>(ref T field, T value, bool layout = false)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            SetVerticesDirty();
            if (layout) SetLayoutDirty();
        }

        public virtual void SetAllDirty()
        {
            SetLayoutDirty();
            SetVerticesDirty();
        }

        public virtual void SetLayoutDirty()
        {
            if (IsActive()) LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }

        public virtual void SetVerticesDirty()
        {
            if (!IsActive()) return;
            _vertsDirty = true;
            CanvasUpdateRegistry.RegisterForRebuild(this);
            if (_onDirtyVertices != null) _onDirtyVertices();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetAllDirty();
        }

        protected override void OnDisable()
        {
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }

        // The engine's canvas update runs at the end of each frame; here the UI components run it from their
        // LateUpdate while something waits for it.
        private void LateUpdate() { CanvasUpdateRegistry.UpdateIfPending(); }

        internal void Rebuild()
        {
            if (!_vertsDirty) return;
            _vertsDirty = false;
            var vh = new VertexHelper();
            Rect r = rectTransform.rect;
            if (r.width >= 0f && r.height >= 0f) OnPopulateMesh(vh);
            foreach (var m in GetComponents<IMeshModifier>()) m.ModifyMesh(vh);
        }

        // A quad over the rectangle in the graphic's colour.
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = GetPixelAdjustedRect();
            vh.Clear();
            vh.AddQuad(r.xMin, r.yMin, r.xMax, r.yMax, color);
        }

        public virtual void SetNativeSize() { }

        // A point moved onto the pixel grid: with no pixel-perfect canvas here, the point itself.
        public Vector2 PixelAdjustPoint(Vector2 point) { return point; }

        public Rect GetPixelAdjustedRect() { return rectTransform.rect; }

        public void RegisterDirtyVerticesCallback(UnityAction action) { _onDirtyVertices += action; }

        public void UnregisterDirtyVerticesCallback(UnityAction action) { _onDirtyVertices -= action; }
    }

    // Graphics that masks can clip.
    public abstract class MaskableGraphic : Graphic { }

    // The graphics waiting for their mesh to be rebuilt, and the canvas update that rebuilds them.
    internal static class CanvasUpdateRegistry
    {
        private static readonly List<Graphic> Queue = new List<Graphic>();

        internal static void RegisterForRebuild(Graphic g)
        {
            if (!Queue.Contains(g)) Queue.Add(g);
        }

        internal static void UpdateIfPending()
        {
            if (Queue.Count > 0 || LayoutRebuilder.HasPending) Canvas.ForceUpdateCanvases();
        }

        // Rebuilds each live, active graphic in the queue; one that throws is logged and the rest go on.
        internal static void RebuildGraphics()
        {
            var queue = Queue.ToArray();
            Queue.Clear();
            foreach (var g in queue)
            {
                if (g == null || !g.isActiveAndEnabled) continue;
                try
                {
                    g.Rebuild();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
