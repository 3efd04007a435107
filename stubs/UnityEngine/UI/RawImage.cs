// Stand-in for the Unity engine's RawImage: a texture shown as it is; nothing is drawn.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        private Texture _texture;

        public Texture texture
        {
            get { return _texture; }
            set { Change(ref _texture, value); }
        }
    }
}
