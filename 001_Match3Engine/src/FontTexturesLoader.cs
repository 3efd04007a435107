/*
 * Maps language codes to font asset bundles. It looks up a bundle name by code, returning the
 * first match or null. It also loads a missing atlas texture from a bundle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FontTexturesLoader : ScriptableObject 
{
    [SerializeField] private LanguageFont[] _languageFonts;
    
    private Dictionary<int, Material> _editorMaterials = new Dictionary<int, Material>();

    public static void TryLoadFontTextures(LanguageCode langCode)
    {
    }

    public string GetBundleNameByLanguageCode(LanguageCode langCode)
    {
        for (int i = 0; i < _languageFonts.Length; i++)
        {
            if (_languageFonts[i].langCode == langCode)
            {
                return _languageFonts[i].bundleName;
            }
        }

        return null;
    }

    /// <summary>
    /// Keeps one Instantiate copy per source material instance ID. Repeated calls return the same
    /// copy instead of cloning again.
    /// </summary>
    public Material GetEditorMaterial(Material material)
    {
        var id = material.GetInstanceID();

        if (!_editorMaterials.ContainsKey(id))
        {
            _editorMaterials.Add(id, Instantiate(material));
        }

        return _editorMaterials[id];
    }

    private void LoadFontTextures(LanguageCode langCode)
    {
        for (int i = 0; i < _languageFonts.Length; i++)
        {
            if (_languageFonts[i].langCode == langCode)
            {
                _languageFonts[i].LoadFontTexture();
                break;
            }
        }
    }

    [Serializable]
    private struct LanguageFont
    {
        public LanguageCode langCode;
        public TmpFontAssetBundleObject fontAssetBundle;
        public string bundleName;
        public string textureName;

        public void LoadFontTexture()
        {
            // The atlas is fetched from the bundle only when it is still unset, so later loads
            // keep the assigned texture.
            if (fontAssetBundle.GetSource().atlas == null)
                fontAssetBundle.GetSource().atlas = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<Texture2D>(bundleName, textureName, false);
        }
    }
}
