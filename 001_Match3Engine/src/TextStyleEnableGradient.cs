/*
 * Turns a TextMeshPro element's vertex gradient on or off without changing its colors.
 */
using TMPro;
using UnityEngine;

public class TextStyleEnableGradient : TextStyleBase
{
	[SerializeField]
	private bool _value;

	public override void ApplyStyle(TMP_Text textElement)
	{
		textElement.enableVertexGradient = _value;
	}
}
