/*
 * A toy image that shows one of its configured sprites by index. The Image component is looked up
 * on first use and then cached. An index at or past the sprite count leaves the current sprite
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ToyShopEvent
{
    [RequireComponent(typeof(Image))]
    public class UIFlyingToy : MonoBehaviour
    {
        [SerializeField] private Sprite[] _sprites;

        private Image _image;

        public Image Image
        {
            get
            {
                if (_image == null)
                    _image = GetComponent<Image>();

                return _image;
            }
        }

        public void SetSprite(int index)
        {
            if (index < _sprites.Length)
                Image.sprite = _sprites[index];
        }
    }
}
