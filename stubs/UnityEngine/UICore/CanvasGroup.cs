// Stand-in for the Unity engine's CanvasGroup: alpha, interactable and raycast blocking for a subtree (the
// UI's controls read `interactable` from their groups, as in the engine), and the raycast filter interface.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        private float _alpha = 1f;

        public float alpha
        {
            get { return _alpha; }
            set { _alpha = Mathf.Clamp01(value); }
        }

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;

        // False when an enabled group at or above the object is not interactable.
        internal static bool AllowsInteraction(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                foreach (var g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            }
            return true;
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
