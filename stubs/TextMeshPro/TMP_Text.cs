// Stand-in for TextMeshPro's TMP_Text: the text and its settings (font asset and material, size, style,
// alignment, colour gradient, spacing), measured with the UI stand-in's fixed text metrics (see
// stubs/UnityEngine/UICore/TextGenerator.cs); nothing is drawn. The library's TMP_Text is abstract; here
// it is not, so that a serialized TMP_Text field gets a placeholder text as a scene would wire one.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic, ILayoutElement
    {
        private string _text = "";
        private TMP_FontAsset _font;
        private Material _fontMaterial;
        private float _fontSize = 36f;
        private FontStyles _fontStyle = FontStyles.Normal;
        private TextAlignmentOptions _alignment = TextAlignmentOptions.TopLeft;
        private VertexGradient _colorGradient = new VertexGradient(Color.white);
        private TMP_ColorGradient _colorGradientPreset;
        private bool _enableVertexGradient;
        private float _characterSpacing;

        public virtual string text
        {
            get { return _text; }
            set { Change(ref _text, value ?? "", true); }
        }

        public void SetText(string sourceText) { text = sourceText; }

        public TMP_FontAsset font
        {
            get { return _font; }
            set
            {
                if (!ReferenceEquals(_font, value)) _fontMaterial = null;
                Change(ref _font, value, true);
            }
        }

        // The text's own copy of its font's material, made when first asked for.
        public virtual Material fontMaterial
        {
            get
            {
                if (_fontMaterial == null && _font != null && _font.material != null)
                    _fontMaterial = new Material(_font.material) { name = _font.material.name + " (Instance)" };
                return _fontMaterial;
            }
            set { _fontMaterial = value; }
        }

        public float fontSize
        {
            get { return _fontSize; }
            set { Change(ref _fontSize, value, true); }
        }

        public float fontSizeMax { get; set; } = 72f;

        public float fontSizeMin { get; set; } = 18f;

        public bool enableAutoSizing { get; set; }

        public FontStyles fontStyle
        {
            get { return _fontStyle; }
            set { Change(ref _fontStyle, value, true); }
        }

        public TextAlignmentOptions alignment
        {
            get { return _alignment; }
            set { Change(ref _alignment, value); }
        }

        public float alpha
        {
            get { return color.a; }
            set
            {
                Color c = color;
                c.a = value;
                color = c;
            }
        }

        public VertexGradient colorGradient
        {
            get { return _colorGradient; }
            set { Change(ref _colorGradient, value); }
        }

        public TMP_ColorGradient colorGradientPreset
        {
            get { return _colorGradientPreset; }
            set { Change(ref _colorGradientPreset, value); }
        }

        public bool enableVertexGradient
        {
            get { return _enableVertexGradient; }
            set { Change(ref _enableVertexGradient, value); }
        }

        // Extra room between characters, in hundredths of an em.
        public float characterSpacing
        {
            get { return _characterSpacing; }
            set { Change(ref _characterSpacing, value, true); }
        }

        public bool isRightToLeftText { get; set; }

        public TextOverflowModes overflowMode { get; set; } = TextOverflowModes.Overflow;

        // The debug flag of the project's build of TextMeshPro, which its Arabic text fixing reads.
        public bool debug { get; set; }

        // The mesh is not built: nothing to update.
        public void ForceMeshUpdate() { }

        // The size the text needs, wrapped to the width when one is given.
        private Vector2 PreferredSize(float width)
        {
            var layout = TextMetrics.Layout(_text, _fontSize, 1f, true, width, _characterSpacing / 100f * _fontSize);
            return new Vector2(layout.width, layout.height);
        }

        public virtual void CalculateLayoutInputHorizontal() { }

        public virtual void CalculateLayoutInputVertical() { }

        public virtual float minWidth { get { return 0f; } }

        public virtual float preferredWidth { get { return PreferredSize(0f).x; } }

        public virtual float flexibleWidth { get { return -1f; } }

        public virtual float minHeight { get { return 0f; } }

        public virtual float preferredHeight { get { return PreferredSize(rectTransform.rect.width).y; } }

        public virtual float flexibleHeight { get { return -1f; } }

        public virtual int layoutPriority { get { return 0; } }
    }

    // A TextMeshPro text on a canvas.
    public class TextMeshProUGUI : TMP_Text { }
}
