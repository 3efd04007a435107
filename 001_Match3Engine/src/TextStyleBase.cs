/*
 * Base for ScriptableObject style assets, each of which changes properties of a given TMP_Text
 * element.
 */
using TMPro;
using UnityEngine;

public abstract class TextStyleBase : ScriptableObject
{
	public abstract void ApplyStyle(TMP_Text textElement);
}
