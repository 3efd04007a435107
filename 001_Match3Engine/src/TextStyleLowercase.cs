/*
 * Adds or removes the lowercase font style flag and keeps the element's other style flags.
 */
using TMPro;

public class TextStyleLowercase : TextStyleBase
{
	public bool isLowercase;

	public override void ApplyStyle(TMP_Text textElement)
	{
		if (isLowercase)
		{
			textElement.fontStyle |= FontStyles.LowerCase;
		}
		else
		{
			textElement.fontStyle &= ~FontStyles.LowerCase;
		}
	}
}
