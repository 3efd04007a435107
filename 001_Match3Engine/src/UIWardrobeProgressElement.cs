/*
 * Drives one progress marker that has three alternative visuals, of which SetElementType leaves
 * exactly one active. SetTextValue and SetColor write to every Image or TMP_Text under all three,
 * including inactive ones, so a marker keeps its text and tint when its type is switched later.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIWardrobeProgressElement : MonoBehaviour
{

	public GameObject BottomElement;
	public GameObject TopElement;
	public GameObject CenterElement;

	public enum PrElementType
	{
		Bottom,
		Top,
		Center
	}


	/// <summary>
	/// Applies one fixed color to every Image in all three visuals, and nothing here resets it.
	/// </summary>
	public void SetColor()
	{
		Image[] bottomImages = BottomElement.GetComponentsInChildren<Image>(true);
		if (bottomImages.Length > 0)
		{
			for (int i = 0; i < bottomImages.Length; i++)
			{
				bottomImages[i].color = new Color32(90, 253, 84, 150);
			}
		}

		Image[] topImages = TopElement.GetComponentsInChildren<Image>(true);
		if (topImages.Length > 0)
		{
			for (int i = 0; i < topImages.Length; i++)
			{
				topImages[i].color = new Color32(90, 253, 84, 150);
			}
		}

		Image[] centerImages = CenterElement.GetComponentsInChildren<Image>(true);
		if (centerImages.Length > 0)
		{
			for (int i = 0; i < centerImages.Length; i++)
			{
				centerImages[i].color = new Color32(90, 253, 84, 150);
			}
		}
	}

	/// <summary>
	/// The includeInactive flag matters because two of the three visuals are normally disabled.
	/// </summary>
	public void SetTextValue(string text)
    {
		TMP_Text[] bottomElements = BottomElement.GetComponentsInChildren<TMP_Text>(true);
		if (bottomElements.Length > 0)
		{
			for (int i = 0; i < bottomElements.Length; i++)
			{
				bottomElements[i].text = text;
			}
		}

		TMP_Text[] topElements = TopElement.GetComponentsInChildren<TMP_Text>(true);
		if (topElements.Length > 0)
		{
			for (int i = 0; i < topElements.Length; i++)
			{
				topElements[i].text = text;
			}
		}

		TMP_Text[] centerElements = CenterElement.GetComponentsInChildren<TMP_Text>(true);
		if (centerElements.Length > 0)
		{
			for (int i = 0; i < centerElements.Length; i++)
			{
				centerElements[i].text = text;
			}
		}
	}

	/// <summary>
	/// Disables all three first, so an unknown enum value leaves the marker fully hidden.
	/// </summary>
	public void SetElementType(PrElementType type)
    {
		DisableElements();

		switch (type)
		{
			case PrElementType.Bottom:
				BottomElement.SetActive(true);
				break;
			case PrElementType.Top:
				TopElement.SetActive(true);
				break;
			case PrElementType.Center:
				CenterElement.SetActive(true);
				break;
			default:
				break;
		}
	}

	private void DisableElements()
    {
		BottomElement.SetActive(false);
		CenterElement.SetActive(false);
		TopElement.SetActive(false);
	}

	/// <summary>
	/// Passing is shown only through the color change, and the text is left as it is.
	/// </summary>
	public void ChangeStatusToPassed()
	{
		SetColor();
	}

}
