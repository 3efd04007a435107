/*
 * Picks the TextMeshPro font for the current language from a per-language list and uses the
 * default when the language is absent. The material is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;

public class TextStyleLocalizedFontAsset : TextStyleBase
{
	public TMP_FontAsset defaultFontAsset;

	public List<LanguageFontAsset> languageFontAssets;

	[NonSerialized]
	private Dictionary<LanguageCode, LanguageFontAsset> _dict;

	public override void ApplyStyle(TMP_Text textElement)
	{
		textElement.font = GetFontAssetByLanguageCode(Language.CurrentLanguage());
	}

	private TMP_FontAsset GetFontAssetByLanguageCode(LanguageCode languageCode)
	{
		if (_dict == null)
		{
			// Built once on first use. ToDictionary throws if two entries share a language code.
			_dict = languageFontAssets.ToDictionary((LanguageFontAsset x) => x.languageCode);
		}
		return (!_dict.ContainsKey(languageCode)) ? defaultFontAsset : _dict[languageCode].fontAsset;
	}

	[Serializable]
	public struct LanguageFontAsset
	{
		public LanguageCode languageCode;

		public TMP_FontAsset fontAsset;
	}
}
