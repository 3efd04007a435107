/*
 * Displays one shop item by finding its data through idComponent, writing the cross-currency price
 * and switching four state objects: selected, default, for sale and purchased. InitElement first
 * writes the price, then asks GameController.Instance.MagicBox whether the item is unlocked and,
 * if so, shows the purchased state. The public methods let callers change the selection highlight
 * or state later.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class IndependenceDayCustomization : MonoBehaviour
{
	public string idComponent;
	[SerializeField]
	public float zoomValue;
	[SerializeField]
	private GameObject _selected;
	[SerializeField]
	private GameObject _default;
	[SerializeField]
	private GameObject _forPurchase;
	[SerializeField]
	private GameObject _purchased;
	[SerializeField]
	private TMP_Text _priceCount;

	public void InitElement(List<UIShopElementData> elements)
	{
		// Matches on exact string equality with idComponent; the result is null when nothing
		// matches.
		var element = elements.FirstOrDefault(x => x.id.Equals(idComponent));
		// With no matching data, both the price and the state objects are left as they are.
		if (element)
		{
			InitPrice(element);
			UpdateAfterPurchase(element);
		}
	}

	private void UpdateAfterPurchase(UIShopElementData current)
	{
		// A missing shop element leaves the visuals unchanged.
		var el = GameController.Instance.MagicBox.GetShopElementById(current.id);
		if (el == null)
		{
			return;
		}

		if (!el.Locked)
		{
			DoneAfterPurchase();
		}
	}

	/// <summary>
	/// Shows the purchased look, hides the purchase option and clears the selection.
	/// </summary>
	public void DoneAfterPurchase()
	{
		_forPurchase.SetActive(false);
		_purchased.SetActive(true);
		_selected.SetActive(false);
		_default.SetActive(true);
	}

	public void DoneAfterRewert()
	{
		_selected.SetActive(false);
		_default.SetActive(true);
	}

	private void InitPrice(UIShopElementData current)
	{
		// Only the CrossCurrency price is shown.
		var _element = current.prices.FirstOrDefault(x => x.currencyType == SoftCurrencyType.CrossCurrency);
		_priceCount.text = string.Format("{0}", _element.value);
	}

	/// <summary>
	/// Only the selection highlight is toggled; the default object is left as it is.
	/// </summary>
	public void SetStatusElement(bool status)
	{
		_selected.SetActive(status);
	}
}
