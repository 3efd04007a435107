/*
 * The place of the special offers' sale notification on the garden's main window: it shows the
 * notification element of an offer (the prefab that the offer's SpecialOfferSO names), one at a time,
 * and hides it.
 */
using UnityEngine;

public class UISaleNotificationContainer : MonoBehaviour
{
	private UISaleNotificationElement _element;

	public void ShowNotification(SpecialOffer specialOffer)
	{
		HideNotification();
		SpecialOfferSO offerSO = GameController.Instance.SpecialOffers.GetSpecialOfferSO(specialOffer);
		UISaleNotificationElement prefab = offerSO.GetNotificationElementPrefab();
		_element = Instantiate(prefab.gameObject, transform).GetComponent<UISaleNotificationElement>();
		_element.Init(specialOffer);
	}

	public void HideNotification()
	{
		if (_element != null)
		{
			Destroy(_element.gameObject);
			_element = null;
		}
	}
}
