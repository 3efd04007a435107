// Stand-in for TextMeshPro's assets and settings types: font assets, colour gradients and presets, and the
// style and alignment enums.
using System;
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_Asset : ScriptableObject
    {
        public Material material;
    }

    public class TMP_FontAsset : TMP_Asset
    {
        public Texture2D atlas;
    }

    /// <summary>
    /// Empty in this stub, unlike TextMeshPro's, which holds a colour mode and four corner colours.
    /// </summary>
    public class TMP_ColorGradient : ScriptableObject { }

    [Serializable]
    public struct VertexGradient
    {
        public Color topLeft;
        public Color topRight;
        public Color bottomLeft;
        public Color bottomRight;

        public VertexGradient(Color color)
        {
            topLeft = color;
            topRight = color;
            bottomLeft = color;
            bottomRight = color;
        }
    }

    [Flags]
    public enum TextOverflowModes { Overflow, Ellipsis, Masking, Truncate, ScrollRect, Page, Linked }

    public enum FontStyles
    {
        Normal = 0x0,
        Bold = 0x1,
        Italic = 0x2,
        Underline = 0x4,
        LowerCase = 0x8,
        UpperCase = 0x10,
        SmallCaps = 0x20,
        Strikethrough = 0x40,
        Superscript = 0x80,
        Subscript = 0x100,
        Highlight = 0x200
    }

    public enum TextAlignmentOptions
    {
        TopLeft = 0x101,
        Top = 0x102,
        TopRight = 0x104,
        TopJustified = 0x108,
        TopFlush = 0x110,
        TopGeoAligned = 0x120,
        Left = 0x201,
        Center = 0x202,
        Right = 0x204,
        Justified = 0x208,
        Flush = 0x210,
        CenterGeoAligned = 0x220,
        BottomLeft = 0x401,
        Bottom = 0x402,
        BottomRight = 0x404,
        BottomJustified = 0x408,
        BottomFlush = 0x410,
        BottomGeoAligned = 0x420,
        BaselineLeft = 0x801,
        Baseline = 0x802,
        BaselineRight = 0x804,
        BaselineJustified = 0x808,
        BaselineFlush = 0x810,
        BaselineGeoAligned = 0x820,
        MidlineLeft = 0x1001,
        Midline = 0x1002,
        MidlineRight = 0x1004,
        MidlineJustified = 0x1008,
        MidlineFlush = 0x1010,
        MidlineGeoAligned = 0x1020,
        CaplineLeft = 0x2001,
        Capline = 0x2002,
        CaplineRight = 0x2004,
        CaplineJustified = 0x2008,
        CaplineFlush = 0x2010,
        CaplineGeoAligned = 0x2020,
        Converted = 0xFFFF
    }
}
