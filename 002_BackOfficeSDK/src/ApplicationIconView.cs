/*
 * Shows an application icon downloaded from a URL through the shared icon cache. The icon
 * animation stays hidden until a texture for the current URL arrives, and a null URL simply leaves
 * the icon hidden.
 */
using BackOfficeSDK;
using UnityEngine;
using UnityEngine.UI;

namespace BackOfficeSDK
{
    /// <summary>
    /// View which represent application icon.
    /// </summary>
    internal class ApplicationIconView : MonoBehaviour
    {
        [SerializeField]
        private RawImage _image;
        [SerializeField]
        private AnimatedElement _iconAnimation;

        private string _iconUrl;

        public void SetIconUrl(string url)
        {
            _iconUrl = url;
            _iconAnimation.Hide();

            if (_iconUrl != null)
            {
                IconsManager.Instance.LoadIcon(url).Done(OnTextureLoaded);
            }
        }

        private void OnTextureLoaded(LoadImageResponse response)
        {
            // Loads finish asynchronously, so a response for an earlier URL is dropped if
            // SetIconUrl was called again in the meantime.
            if (response.url.Equals(_iconUrl) && response.texture != null)
            {
                _image.texture = response.texture;
                _iconAnimation.Show();
            }
        }
    }
}
