/*
 * Style asset that applies one of two configured TextMeshPro alignments, depending on whether the
 * current language is Arabic.
 */
using TMPro;
using UnityEngine;

public class TextStyleArabicAlignment : TextStyleBase
{
	[SerializeField]
	private TextAlignmentOptions defaultAlignment;

	[SerializeField]
	private TextAlignmentOptions arabicAlignment;

	public override void ApplyStyle(TMP_Text textElement)
	{
		if (LocalizationUtils.IsCurrentLanguageArabic())
		{
			textElement.alignment = arabicAlignment;
		}
		else
		{
			textElement.alignment = defaultAlignment;
		}
	}
}
