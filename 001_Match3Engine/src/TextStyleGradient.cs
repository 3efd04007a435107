/*
 * Turns the vertex gradient on or off. When it is turned on, the preset is applied if one is
 * assigned, and the inline colors are applied otherwise. Turning it off leaves the gradient
 * settings in place.
 */
using TMPro;
using UnityEngine;

public class TextStyleGradient : TextStyleBase
{
	[SerializeField]
	private bool _value;

	[SerializeField]
	private TMP_ColorGradient _gradientPreset;

	[SerializeField]
	private VertexGradient _gradientColors;

	public override void ApplyStyle(TMP_Text textElement)
	{
		textElement.enableVertexGradient = _value;
		if (_value)
		{
			if ((bool)_gradientPreset)
			{
				textElement.colorGradientPreset = _gradientPreset;
			}
			else
			{
				textElement.colorGradient = _gradientColors;
			}
		}
	}
}
