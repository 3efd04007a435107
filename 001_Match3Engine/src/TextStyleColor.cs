/*
 * Sets a TextMeshPro element's color to one configured value.
 */
using TMPro;
using UnityEngine;

public class TextStyleColor : TextStyleBase
{
	public Color color;

	public override void ApplyStyle(TMP_Text textElement)
	{
		textElement.color = color;
	}
}
