/*
 * A reward's view in a special offer or a bank offer card: its amount's text.
 */
using TMPro;
using UnityEngine;

public class UISpecialOfferReward : MonoBehaviour
{
	[SerializeField]
	private TMP_Text _amountText;

	public void SetAmount(int amount)
	{
		_amountText.text = amount.ToString();
	}

	public void SetText(string text)
	{
		_amountText.text = text;
	}
}
