// Stand-in for the Unity engine's text layout (TextGenerator, TextGenerationSettings, UIVertex, UICharInfo,
// UILineInfo and the text enums). Text is laid out with fixed metrics instead of a font's glyphs: each
// character advances half the font size (a wide CJK character the whole size) and a line is 1.15 font
// sizes high, times the line spacing. Rich-text tags take no room. Wrapping breaks at spaces.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public enum HorizontalWrapMode
    {
        Wrap,
        Overflow
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;

        public static UIVertex simpleVert = new UIVertex { color = new Color32(255, 255, 255, 255) };
    }

    public struct UICharInfo
    {
        // The top left of the character's cell.
        public Vector2 cursorPos;
    }

    public struct UILineInfo
    {
        public int startCharIdx;
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public TextAnchor textAnchor;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
        public Vector2 pivot;
    }

    // Lays out a text in its rectangle: one quad (four vertices) and one character a character, and one
    // more with no width at the end, as the engine reports them; lines start at the top of the rectangle
    // and are aligned as the anchor says.
    public sealed class TextGenerator
    {
        private readonly List<UIVertex> _verts = new List<UIVertex>();
        private readonly List<UICharInfo> _characters = new List<UICharInfo>();
        private readonly List<UILineInfo> _lines = new List<UILineInfo>();

        public IList<UIVertex> verts { get { return _verts; } }

        public IList<UICharInfo> characters { get { return _characters; } }

        public IList<UILineInfo> lines { get { return _lines; } }

        public int lineCount { get { return _lines.Count; } }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            return TextMetrics.Layout(str, settings.fontSize, settings.lineSpacing, settings.richText, 0f).width * Scale(settings);
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            return TextMetrics.Layout(str, settings.fontSize, settings.lineSpacing, settings.richText, WrapWidth(settings)).height * Scale(settings);
        }

        public bool PopulateWithErrors(string str, TextGenerationSettings settings, GameObject context)
        {
            _verts.Clear();
            _characters.Clear();
            _lines.Clear();
            float scale = Scale(settings);
            var layout = TextMetrics.Layout(str, settings.fontSize, settings.lineSpacing, settings.richText, WrapWidth(settings));
            Vector2 extents = settings.generationExtents;
            float left = -settings.pivot.x * extents.x;
            float top = (1f - settings.pivot.y) * extents.y;
            int column = (int)settings.textAnchor % 3;
            int row = (int)settings.textAnchor / 3;
            float blockTop = top - (extents.y - layout.height) * row * 0.5f;
            float x = left, y = blockTop;
            for (int i = 0; i < layout.lines.Count; i++)
            {
                var line = layout.lines[i];
                y = blockTop - i * layout.lineHeight;
                x = left + (extents.x - line.width) * column * 0.5f;
                _lines.Add(new UILineInfo { startCharIdx = line.start });
                for (int c = line.start; c < line.end; c++)
                {
                    AddChar(new Vector2(x, y), layout.advances[c], layout.lineHeight, settings.color, scale);
                    x += layout.advances[c];
                }
            }
            AddChar(new Vector2(x, y), 0f, layout.lineHeight, settings.color, scale);
            return true;
        }

        private void AddChar(Vector2 topLeft, float width, float height, Color color, float scale)
        {
            _characters.Add(new UICharInfo { cursorPos = topLeft * scale });
            var v = UIVertex.simpleVert;
            v.color = color;
            float x0 = topLeft.x * scale, x1 = (topLeft.x + width) * scale;
            float y1 = topLeft.y * scale, y0 = (topLeft.y - height) * scale;
            v.position = new Vector3(x0, y1, 0f);
            _verts.Add(v);
            v.position = new Vector3(x1, y1, 0f);
            _verts.Add(v);
            v.position = new Vector3(x1, y0, 0f);
            _verts.Add(v);
            v.position = new Vector3(x0, y0, 0f);
            _verts.Add(v);
        }

        private static float Scale(TextGenerationSettings s) { return s.scaleFactor > 0f ? s.scaleFactor : 1f; }

        private static float WrapWidth(TextGenerationSettings s)
        {
            return s.horizontalOverflow == HorizontalWrapMode.Wrap ? s.generationExtents.x : 0f;
        }
    }

    // The fixed metrics that the UI's texts (Text, TextMeshPro) are measured and laid out with.
    internal static class TextMetrics
    {
        private static readonly Regex Tag = new Regex("<[^<>]*>");

        internal const float LineHeight = 1.15f;

        internal sealed class Line
        {
            public int start;
            public int end;
            public float width;
        }

        internal sealed class Result
        {
            public float[] advances;
            public readonly List<Line> lines = new List<Line>();
            public float lineHeight;
            public float width;
            public float height;
        }

        private static float Advance(char c, float fontSize)
        {
            if (c == '\n' || c == '\r') return 0f;
            return c >= '\u2E80' ? fontSize : fontSize * 0.5f;
        }

        // Lays the text out in lines no wider than wrapWidth (0 for no wrapping); each character takes
        // extraSpacing more room.
        internal static Result Layout(string text, float fontSize, float lineSpacing, bool richText, float wrapWidth, float extraSpacing = 0f)
        {
            string s = string.IsNullOrEmpty(text) ? "" : richText ? Tag.Replace(text, "") : text;
            var r = new Result { advances = new float[s.Length] };
            for (int i = 0; i < s.Length; i++) r.advances[i] = Advance(s[i], fontSize) + (s[i] == '\n' ? 0f : extraSpacing);
            r.lineHeight = fontSize * LineHeight * (lineSpacing > 0f ? lineSpacing : 1f);
            var line = new Line();
            int lastSpace = -1;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\n')
                {
                    line.end = i + 1;
                    r.lines.Add(line);
                    line = new Line { start = i + 1 };
                    lastSpace = -1;
                    continue;
                }
                if (wrapWidth > 0f && line.width + r.advances[i] > wrapWidth && i > line.start && s[i] != ' ')
                {
                    int breakAt = lastSpace > line.start ? lastSpace + 1 : i;
                    line.end = breakAt;
                    r.lines.Add(line);
                    line = new Line { start = breakAt, width = Width(r.advances, breakAt, i, s) };
                    lastSpace = -1;
                }
                if (s[i] == ' ') lastSpace = i;
                line.width += r.advances[i];
            }
            line.end = s.Length;
            r.lines.Add(line);
            foreach (var l in r.lines)
            {
                l.width = Width(r.advances, l.start, l.end, s);
                r.width = Mathf.Max(r.width, l.width);
            }
            r.height = s.Length == 0 ? 0f : r.lines.Count * r.lineHeight;
            return r;
        }

        // The width of characters start..end, less the spaces and line break that end them.
        private static float Width(float[] advances, int start, int end, string s)
        {
            while (end > start && (s[end - 1] == ' ' || s[end - 1] == '\n')) end--;
            float w = 0f;
            for (int i = start; i < end; i++) w += advances[i];
            return w;
        }
    }
}
