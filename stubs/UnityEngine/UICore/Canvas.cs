// Stand-in for the Unity engine's Canvas: the root of a UI tree, its render mode, camera and sorting. A
// root canvas covers the screen as the engine lays it out: in screen space its RectTransform has the
// screen's size (over the scale factor), centred on the screen (overlay) or in front of its camera
// (camera mode). Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        private static readonly List<Canvas> Canvases = new List<Canvas>();
        private float _scaleFactor = 1f;

        public Canvas() { Canvases.Add(this); }

        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;

        public Camera worldCamera { get; set; }

        public float planeDistance { get; set; } = 100f;

        public int sortingOrder { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        public bool overrideSorting { get; set; }

        public float referencePixelsPerUnit { get; set; } = 100f;

        public float scaleFactor
        {
            get { return _scaleFactor; }
            set { _scaleFactor = value > 0f ? value : 1f; }
        }

        // Places the root canvases, lays out what is marked for a layout rebuild and rebuilds the dirty
        // graphics' meshes, as the engine does before it draws.
        public static void ForceUpdateCanvases()
        {
            PlaceRoots();
            UI.LayoutGroup.MarkChanged();
            UI.LayoutRebuilder.RebuildPending();
            UI.CanvasUpdateRegistry.RebuildGraphics();
        }

        // The nearest enabled canvas at or above the object, or null.
        internal static Canvas Of(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                var canvas = t.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled) return canvas;
            }
            return null;
        }

        // Sizes and places each live root canvas in screen space, as the engine keeps them.
        internal static void PlaceRoots()
        {
            Canvases.RemoveAll(c => c == null);
            foreach (var c in Canvases)
                if (c.gameObject != null && Of(c.transform.parent) == null) c.Place();
        }

        private void Place()
        {
            var rt = transform as RectTransform;
            if (rt == null || renderMode == RenderMode.WorldSpace) return;
            var size = new Vector2(Screen.width / _scaleFactor, Screen.height / _scaleFactor);
            var pivot = new Vector2(0.5f, 0.5f);
            if (rt.anchorMin != Vector2.zero || rt.anchorMax != Vector2.zero || rt.sizeDelta != size || rt.pivot != pivot)
            {
                // The rectangles below keep their anchored positions as the canvas takes the screen's size,
                // as the engine keeps them.
                var kept = new List<KeyValuePair<RectTransform, Vector2>>();
                Keep(rt, kept);
                rt.anchorMin = Vector2.zero;
                rt.anchorMax = Vector2.zero;
                rt.sizeDelta = size;
                rt.pivot = pivot;
                foreach (var k in kept) k.Key.anchoredPosition = k.Value;
            }
            var cam = renderMode == RenderMode.ScreenSpaceCamera ? worldCamera : null;
            if (cam == null)
            {
                rt.localRotation = Quaternion.identity;
                rt.localScale = new Vector3(_scaleFactor, _scaleFactor, _scaleFactor);
                rt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                return;
            }
            float worldHeight = cam.orthographic ? cam.orthographicSize * 2f : 2f * planeDistance * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
            float s = worldHeight / Screen.height * _scaleFactor;
            rt.rotation = cam.transform.rotation;
            rt.localScale = new Vector3(s, s, s);
            rt.position = cam.transform.position + cam.transform.forward * planeDistance;
        }

        // The anchored positions of the rectangles below, parents before children.
        private static void Keep(Transform t, List<KeyValuePair<RectTransform, Vector2>> kept)
        {
            foreach (Transform child in t)
            {
                var r = child as RectTransform;
                if (r == null) continue;
                kept.Add(new KeyValuePair<RectTransform, Vector2>(r, r.anchoredPosition));
                Keep(r, kept);
            }
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }
}
