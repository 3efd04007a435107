/*
 * Turns the bold flag on or off and leaves the element's other font style flags as they are.
 */
using TMPro;

public class TextStyleBold : TextStyleBase
{
	public bool isBold;

	public override void ApplyStyle(TMP_Text textElement)
	{
		if (isBold)
		{
			textElement.fontStyle = textElement.fontStyle | FontStyles.Bold;
		}
		else
		{
			textElement.fontStyle = textElement.fontStyle & ~FontStyles.Bold;
		}
	}
}
