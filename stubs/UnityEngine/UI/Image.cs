// Stand-in for the Unity engine's Image: a sprite shown as simple, sliced, tiled or filled, with its
// colour, fill and native size. A sliced image builds the engine's nine quads (eight without the
// centre), any other image one quad; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, ICanvasRaycastFilter, ILayoutElement
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public enum FillMethod
        {
            Horizontal,
            Vertical,
            Radial90,
            Radial180,
            Radial360
        }

        private Sprite _sprite;
        private Type _type = Type.Simple;
        private FillMethod _fillMethod = FillMethod.Radial360;
        private float _fillAmount = 1f;
        private bool _fillCenter = true;

        public Sprite sprite
        {
            get { return _sprite; }
            set { Change(ref _sprite, value, true); }
        }

        public Type type
        {
            get { return _type; }
            set { Change(ref _type, value); }
        }

        public bool preserveAspect { get; set; }

        public bool fillCenter
        {
            get { return _fillCenter; }
            set { Change(ref _fillCenter, value); }
        }

        public FillMethod fillMethod
        {
            get { return _fillMethod; }
            set { Change(ref _fillMethod, value); }
        }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { Change(ref _fillAmount, Mathf.Clamp01(value)); }
        }

        // Sprite pixels per canvas unit, as the engine works it out.
        public float pixelsPerUnit
        {
            get
            {
                float spritePixelsPerUnit = _sprite != null ? _sprite.pixelsPerUnit : 100f;
                var c = canvas;
                return spritePixelsPerUnit / (c != null ? c.referencePixelsPerUnit : 100f);
            }
        }

        // Sizes the rectangle to the sprite's size in canvas units.
        public override void SetNativeSize()
        {
            if (_sprite == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(_sprite.rect.width, _sprite.rect.height) / pixelsPerUnit;
            SetAllDirty();
        }

        // Blank art is opaque everywhere: every point of the image takes the raycast.
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) { return true; }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            if (_type != Type.Sliced)
            {
                base.OnPopulateMesh(toFill);
                return;
            }
            Rect r = GetPixelAdjustedRect();
            Vector4 border = _sprite != null ? _sprite.border / pixelsPerUnit : Vector4.zero;
            float[] xs = { r.xMin, r.xMin + border.x, r.xMax - border.z, r.xMax };
            float[] ys = { r.yMin, r.yMin + border.y, r.yMax - border.w, r.yMax };
            toFill.Clear();
            for (int x = 0; x < 3; x++)
            {
                for (int y = 0; y < 3; y++)
                {
                    if (!_fillCenter && x == 1 && y == 1) continue;
                    toFill.AddQuad(xs[x], ys[y], xs[x + 1], ys[y + 1], color);
                }
            }
        }

        public virtual void CalculateLayoutInputHorizontal() { }

        public virtual void CalculateLayoutInputVertical() { }

        public virtual float minWidth { get { return 0f; } }

        public virtual float preferredWidth { get { return PreferredSize(0); } }

        public virtual float flexibleWidth { get { return -1f; } }

        public virtual float minHeight { get { return 0f; } }

        public virtual float preferredHeight { get { return PreferredSize(1); } }

        public virtual float flexibleHeight { get { return -1f; } }

        public virtual int layoutPriority { get { return 0; } }

        // The sprite's size (its borders' for a sliced or tiled image) in canvas units.
        private float PreferredSize(int axis)
        {
            if (_sprite == null) return 0f;
            Vector4 b = _sprite.border;
            float size = _type == Type.Sliced || _type == Type.Tiled
                ? (axis == 0 ? b.x + b.z : b.y + b.w)
                : (axis == 0 ? _sprite.rect.width : _sprite.rect.height);
            return size / pixelsPerUnit;
        }
    }
}
