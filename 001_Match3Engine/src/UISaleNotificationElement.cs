/*
 * A special offer's sale notification on the garden's main window: it shows the offer's sale text and
 * percent off, and a click opens the offer.
 */
using TMPro;
using UnityEngine;

public class UISaleNotificationElement : MonoBehaviour
{
	[SerializeField]
	private TMP_Text _saleTextElement;

	[SerializeField]
	private TMP_Text _percentTextElement;

	private SpecialOffer _specialOffer;

	public void Init(SpecialOffer specialOffer)
	{
		_specialOffer = specialOffer;
		SpecialOfferSO offerSO = GameController.Instance.SpecialOffers.GetSpecialOfferSO(specialOffer);
		_saleTextElement.text = offerSO.GetLocalizedSaleText();
		_percentTextElement.text = specialOffer.GetPercentText();
	}

	public void OnClick()
	{
		GameController.Instance.SpecialOffers.ShowSpecialOffer(_specialOffer);
	}
}
