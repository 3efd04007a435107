/*
 * Shows a craft counter as available over required, for example "3/5".
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;


public class UICraftElement : MonoBehaviour
{
	public TextMeshProUGUI craftText;

	public void RefreshText(int availableCount, int craftCount)
	{
		craftText.text = $"{availableCount}/{craftCount}";
	}
}
