/*
 * Assigns a sprite from an asset bundle to the sibling Image, trying on Awake and again on each
 * LoadSprite call until the bundle is loaded.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UISpriteLoader : MonoBehaviour
{
    [SerializeField]
    private string _bundleName;
    [SerializeField]
    private string _spriteName;
    [SerializeField]
    private bool _useCache;

    /// <summary>
    /// Set only after a successful assignment, so calls made before the bundle loads can be
    /// repeated.
    /// </summary>
    private bool _loaded;

    private void Awake()
    {
        LoadSprite();
    }

    public void LoadSprite()
    {
        if (_loaded)
        {
            return;
        }

        if (!string.IsNullOrEmpty(_spriteName))
        {
            string bundleName = string.IsNullOrEmpty(_bundleName) ? "uibundle" : _bundleName;
            var spriteToChange = GetComponent<Image>();

            if (MonoSingleton<AssetBundlesLoader>.Instance.IsAssetBundleLoaded(bundleName))
            {
                _loaded = true;
                spriteToChange.sprite = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Sprite>(bundleName, _spriteName, _useCache);
            }
        }
    }
}
