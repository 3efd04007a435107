// Stand-in for the Unity engine's Camera: the view's projection between screen and world points
// (orthographic, looking along +z as a 2D game's camera does, or perspective); nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal static readonly List<Camera> cameras = new List<Camera>();

        public Camera()
        {
            cameras.Add(this);
        }

        public static Camera main
        {
            get
            {
                var live = cameras.Where(c => c != null && c.isActiveAndEnabled).ToList();
                // Falls back to any active camera when none is tagged MainCamera, where Unity
                // returns null.
                return live.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? live.FirstOrDefault();
            }
        }

        /// <summary>
        /// Gives main here, where Unity gives the camera that is rendering, or null outside
        /// rendering.
        /// </summary>
        public static Camera current { get { return main; } }

        public static Camera[] allCameras { get { return cameras.Where(c => c != null && c.isActiveAndEnabled).ToArray(); } }

        public bool orthographic { get; set; } = true;

        public float orthographicSize { get; set; } = 5f;

        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public float depth { get; set; }

        public int cullingMask { get; set; } = -1;

        public Color backgroundColor { get; set; }

        public CameraClearFlags clearFlags { get; set; }

        public Texture targetTexture { get; set; }

        /// <summary>
        /// Always the whole screen here, where Unity uses the camera's viewport rectangle or its
        /// target texture.
        /// </summary>
        public int pixelWidth { get { return Screen.width; } }

        public int pixelHeight { get { return Screen.height; } }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        private float HalfHeightAt(float distance)
        {
            return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float h = HalfHeightAt(p.z);
            var local = new Vector3((p.x * 2f - 1f) * h * aspect, (p.y * 2f - 1f) * h, p.z);
            return transform.TransformPoint(local);
        }

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            var local = transform.InverseTransformPoint(world);
            float h = HalfHeightAt(local.z);
            if (h == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / (h * aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var v = WorldToViewportPoint(world);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }

        public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z); }

        public Ray ScreenPointToRay(Vector3 p)
        {
            var near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            var far = ScreenToWorldPoint(new Vector3(p.x, p.y, farClipPlane));
            return new Ray(near, (far - near).normalized);
        }

        public Ray ViewportPointToRay(Vector3 p)
        {
            return ScreenPointToRay(ViewportToScreenPoint(p));
        }

        public void Render() { }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }
}
