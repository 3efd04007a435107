// Stand-in for the Unity engine's Sprite: a rectangle of a texture with a pivot; blank art.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Texture2D _texture;
        private Rect _rect = new Rect(0f, 0f, 1f, 1f);
        private Vector2 _pivot;
        private float _pixelsPerUnit = 100f;
        private Vector4 _border;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return Create(texture, rect, pivot, pixelsPerUnit, 0u, SpriteMeshType.Tight, Vector4.zero);
        }

        /// <summary>
        /// Extrude and mesh type are ignored here, as no mesh is built; Unity uses them to shape
        /// the sprite's mesh.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            return new Sprite
            {
                name = texture != null ? texture.name : "",
                _texture = texture,
                _rect = rect,
                _pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                _pixelsPerUnit = pixelsPerUnit,
                _border = border
            };
        }

        public Texture2D texture { get { return _texture; } }

        public Rect rect { get { return _rect; } }

        public Rect textureRect { get { return _rect; } }

        public Vector2 textureRectOffset { get { return Vector2.zero; } }

        public Vector2 pivot { get { return _pivot; } }

        public float pixelsPerUnit { get { return _pixelsPerUnit; } }

        public Vector4 border { get { return _border; } }

        public Bounds bounds
        {
            get
            {
                var size = new Vector3(_rect.width / _pixelsPerUnit, _rect.height / _pixelsPerUnit, 0f);
                var center = new Vector3((_rect.width / 2f - _pivot.x) / _pixelsPerUnit, (_rect.height / 2f - _pivot.y) / _pixelsPerUnit, 0f);
                return new Bounds(center, size);
            }
        }
    }

    public enum SpriteMeshType
    {
        FullRect,
        Tight
    }
}
