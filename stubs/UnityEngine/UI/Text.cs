// Stand-in for the Unity engine's legacy UI Text: the string and its font settings (rich text on, upper
// left alignment and wrapping, as a new Text has them), measured and laid out by the stand-in's
// TextGenerator (fixed metrics, see TextGenerator.cs); nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic, ILayoutElement
    {
        private static Font _builtinFont;

        private string _text = "";
        private Font _font = BuiltinFont;
        private int _fontSize = 14;
        private FontStyle _fontStyle = FontStyle.Normal;
        private TextGenerator _generator;
        private TextGenerator _generatorForLayout;

        // Set while a subclass builds its mesh, as in the engine (a font texture change then rebuilds nothing).
        protected bool m_DisableFontTextureRebuiltCallback;

        // The font that a Text made in the editor starts with.
        private static Font BuiltinFont { get { return _builtinFont ?? (_builtinFont = new Font("LegacyRuntime")); } }

        public virtual string text
        {
            get { return _text; }
            set { Change(ref _text, value ?? "", true); }
        }

        public Font font
        {
            get { return _font; }
            set { Change(ref _font, value, true); }
        }

        public int fontSize
        {
            get { return _fontSize; }
            set { Change(ref _fontSize, value, true); }
        }

        public FontStyle fontStyle
        {
            get { return _fontStyle; }
            set { Change(ref _fontStyle, value, true); }
        }

        public TextGenerator cachedTextGenerator { get { return _generator ?? (_generator = new TextGenerator()); } }

        public TextGenerator cachedTextGeneratorForLayout { get { return _generatorForLayout ?? (_generatorForLayout = new TextGenerator()); } }

        // Pixels per canvas unit: the canvas's scale factor.
        public float pixelsPerUnit
        {
            get
            {
                var c = canvas;
                return c != null ? c.scaleFactor : 1f;
            }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings
            {
                generationExtents = extents,
                font = _font,
                fontSize = _fontSize,
                color = color,
                lineSpacing = 1f,
                richText = true,
                scaleFactor = pixelsPerUnit,
                pivot = rectTransform.pivot,
                textAnchor = TextAnchor.UpperLeft,
                horizontalOverflow = HorizontalWrapMode.Wrap
            };
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
            if (_font == null) return;
            cachedTextGenerator.PopulateWithErrors(text, GetGenerationSettings(rectTransform.rect.size), gameObject);
            var verts = cachedTextGenerator.verts;
            float unitsPerPixel = 1f / pixelsPerUnit;
            var quad = new UIVertex[4];
            // The last quad is the end of the text, which shows nothing.
            for (int i = 0; i + 4 < verts.Count; i += 4)
            {
                for (int k = 0; k < 4; k++)
                {
                    quad[k] = verts[i + k];
                    quad[k].position *= unitsPerPixel;
                }
                toFill.AddUIVertexQuad(quad);
            }
        }

        public virtual void CalculateLayoutInputHorizontal() { }

        public virtual void CalculateLayoutInputVertical() { }

        public virtual float minWidth { get { return 0f; } }

        public virtual float preferredWidth
        {
            get { return cachedTextGeneratorForLayout.GetPreferredWidth(_text, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit; }
        }

        public virtual float flexibleWidth { get { return -1f; } }

        public virtual float minHeight { get { return 0f; } }

        public virtual float preferredHeight
        {
            get { return cachedTextGeneratorForLayout.GetPreferredHeight(_text, GetGenerationSettings(new Vector2(GetPixelAdjustedRect().size.x, 0f))) / pixelsPerUnit; }
        }

        public virtual float flexibleHeight { get { return -1f; } }

        public virtual int layoutPriority { get { return 0; } }
    }
}
