/*
 * The customisation window's hint over the chosen skin: the skin's name.
 */
using TMPro;
using UnityEngine;

public class UICustomizeBuildingHint : MonoBehaviour
{
	public TextMeshProUGUI hintText;

	public void ShowHint(UICustomizeElement element, bool freeCustomization)
	{
		gameObject.SetActive(true);
		hintText.text = element.buildingSkinOption.Name;
	}

	public void HideHint()
	{
		gameObject.SetActive(false);
	}
}
