/*
 * Puts a text style (font, colour, size, ... see TextStyleBase) on the TextMeshPro text of its object.
 * ApplyNotActiveStyle puts the style kept for the not-active look instead.
 */
using TMPro;
using UnityEngine;

public class TextStyleComponent : MonoBehaviour
{
	public TextStyleBase textStyle;

	[SerializeField]
	private TextStyleBase _notActiveStyle;

	public void ApplyStyle()
	{
		Apply(textStyle);
	}

	public void ApplyNotActiveStyle()
	{
		Apply(_notActiveStyle);
	}

	private void Apply(TextStyleBase style)
	{
		TMP_Text text = GetComponent<TMP_Text>();
		if (style != null && text != null)
		{
			style.ApplyStyle(text);
		}
	}
}
