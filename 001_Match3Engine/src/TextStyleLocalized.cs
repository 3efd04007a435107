/*
 * Composite style that runs a list of other style assets chosen by the current language. The
 * default list is used when the language has no entry.
 */
using System;
using System.Collections.Generic;
using TMPro;

public class TextStyleLocalized : TextStyleBase
{
	public TextStyleBase[] defaultTextStyles;

	public List<LanguageTextStyles> languageTextStyles;

	[NonSerialized]
	private Dictionary<LanguageCode, LanguageTextStyles> _dict;

	public override void ApplyStyle(TMP_Text textElement)
	{
		TextStyleBase[] textStylesByLanguageCode = GetTextStylesByLanguageCode(Language.CurrentLanguage());
		for (int i = 0; i < textStylesByLanguageCode.Length; i++)
		{
			// Null slots in the chosen list are skipped, and the remaining styles are applied in
			// list order.
			if (!(textStylesByLanguageCode[i] == null))
			{
				textStylesByLanguageCode[i].ApplyStyle(textElement);
			}
		}
	}

	private TextStyleBase[] GetTextStylesByLanguageCode(LanguageCode languageCode)
	{
		if (_dict == null)
		{
			_dict = new Dictionary<LanguageCode, LanguageTextStyles>();
			for (int i = 0; i < languageTextStyles.Count; i++)
			{
				LanguageTextStyles languageTextStyles = this.languageTextStyles[i];
				_dict.Add(languageTextStyles.languageCode, languageTextStyles);
			}
		}
		return (!_dict.ContainsKey(languageCode)) ? defaultTextStyles : _dict[languageCode].textStyles;
	}

	[Serializable]
	public struct LanguageTextStyles
	{
		public LanguageCode languageCode;

		public TextStyleBase[] textStyles;
	}
}
