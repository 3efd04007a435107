// Stand-in for the Unity engine's Texture: a blank image of a size; nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;

        public virtual int height { get; set; } = 1;

        public FilterMode filterMode { get; set; }

        public TextureWrapMode wrapMode { get; set; }
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp,
        Mirror,
        MirrorOnce
    }
}
