// Stand-in for the Unity engine's RectTransformUtility: conversions between screen points and points in
// a RectTransform's plane. With no camera (an overlay canvas) world units are screen pixels; with a camera
// the screen point's ray is cut with the rectangle's plane.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, 0f);
            if (rect == null) return false;
            Canvas.PlaceRoots();
            // Without a camera the ray goes straight into the screen (+z).
            var ray = cam != null
                ? cam.ScreenPointToRay(new Vector3(screenPoint.x, screenPoint.y, 0f))
                : new Ray(new Vector3(screenPoint.x, screenPoint.y, -100000f), Vector3.forward);
            var plane = new Plane(rect.rotation * Vector3.back, rect.position);
            float distance;
            if (!plane.Raycast(ray, out distance)) return false;
            worldPoint = ray.GetPoint(distance);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world)) return false;
            Vector3 local = rect.InverseTransformPoint(world);
            localPoint = new Vector2(local.x, local.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local) && rect.rect.Contains(local);
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
            Vector3 s = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(s.x, s.y);
        }

        // Swaps the x and y of the rectangle's size and pivot, and unless the positioning is kept, of its
        // anchors and position; of its children's too when recursive.
        public static void FlipLayoutAxes(RectTransform rect, bool keepPositioning, bool recursive)
        {
            if (rect == null) return;
            if (recursive)
            {
                foreach (Transform child in rect)
                {
                    var r = child as RectTransform;
                    if (r != null) FlipLayoutAxes(r, false, true);
                }
            }
            rect.pivot = Swap(rect.pivot);
            rect.sizeDelta = Swap(rect.sizeDelta);
            if (keepPositioning) return;
            Vector2 position = Swap(rect.anchoredPosition);
            rect.anchorMin = Swap(rect.anchorMin);
            rect.anchorMax = Swap(rect.anchorMax);
            rect.anchoredPosition = position;
        }

        private static Vector2 Swap(Vector2 v) { return new Vector2(v.y, v.x); }
    }
}
