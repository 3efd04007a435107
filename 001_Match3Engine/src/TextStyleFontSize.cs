/*
 * Sets a TextMeshPro element's font size to one configured value.
 */
using TMPro;

public class TextStyleFontSize : TextStyleBase
{
	public int fontSize;

	public override void ApplyStyle(TMP_Text textElement)
	{
		textElement.fontSize = fontSize;
	}
}
