// Stand-in for the Unity engine's Texture2D: a blank image that keeps its pixels and the bytes it was
// loaded from; nothing is decoded or drawn.
using System;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private Color[] _pixels;
        private byte[] _data = new byte[0];

        public Texture2D() : this(1, 1) { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        public TextureFormat format { get { return TextureFormat.RGBA32; } }

        /// <summary>
        /// Unlike Unity's white texture, every pixel here is zero in all four channels.
        /// </summary>
        public static Texture2D whiteTexture { get { return new Texture2D(4, 4); } }

        public static Texture2D blackTexture { get { return new Texture2D(4, 4); } }

        public Color GetPixel(int x, int y) { return _pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)]; }

        public void SetPixel(int x, int y, Color color) { _pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)] = color; }

        public Color[] GetPixels() { return (Color[])_pixels.Clone(); }

        public Color32[] GetPixels32()
        {
            var result = new Color32[_pixels.Length];
            for (int i = 0; i < result.Length; i++) result[i] = _pixels[i];
            return result;
        }

        public void SetPixels(Color[] colors) { Array.Copy(colors, _pixels, Math.Min(colors.Length, _pixels.Length)); }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
            return true;
        }

        public void Apply() { }

        public void Apply(bool updateMipmaps) { }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        /// <summary>
        /// Unity decodes the image and resizes the texture to it; this stub keeps width, height and
        /// pixels as they were and only stores the bytes, which EncodeToPNG then returns unchanged.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            _data = data ?? new byte[0];
            return _data.Length > 0;
        }

        public void LoadRawTextureData(byte[] data) { _data = data ?? new byte[0]; }

        public byte[] EncodeToPNG() { return _data; }

        public byte[] EncodeToJPG() { return _data; }

        public byte[] GetRawTextureData() { return _data; }
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        DXT1 = 10
    }
}
