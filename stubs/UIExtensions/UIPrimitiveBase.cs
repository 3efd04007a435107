// Stand-in for the Unity UI Extensions add-on's UIPrimitiveBase: the base of its drawn shapes, a graphic
// with a sprite; nothing is drawn.
namespace UnityEngine.UI.Extensions
{
    public class UIPrimitiveBase : MaskableGraphic
    {
        private Sprite _sprite;

        public Sprite sprite
        {
            get { return _sprite; }
            set { Change(ref _sprite, value, true); }
        }
    }
}
