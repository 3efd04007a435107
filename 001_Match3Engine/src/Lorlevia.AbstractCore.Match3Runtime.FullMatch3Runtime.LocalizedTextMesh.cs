/*
 * Sets the sibling TextMesh's text on Awake from Language.Get, using the keyValue set in the
 * inspector.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class LocalizedTextMesh : MonoBehaviour
{
	public void Awake()
	{
		this.LocalizeTextMesh(this.keyValue);
	}

	public void LocalizeTextMesh(string keyValue)
	{
		// A null key only logs an error, and the text stays as it was authored.
		if (keyValue == null)
		{
			Debug.LogError("Please set the KeyValue that should be used for this TextMesh (" + base.name + ")");
			return;
		}
		TextMesh component = base.gameObject.GetComponent<TextMesh>();
		component.text = Language.Get(keyValue);
	}

	public string keyValue;
}
