/*
 * GameController's part for the special offers: the offers' controller, made at the start; it asks the
 * game server for the special offers and then starts the store. Once the store has started, and as the
 * garden loads, the garden shows the offer due (its popup in the garden's queue, the main window's sale
 * notification); each frame the timed offers are checked for their end.
 */
public partial class GameController
{
	public SpecialOffersController SpecialOffers { get; private set; }

	partial void CreateSpecialOffersParts()
	{
		SpecialOffers = new SpecialOffersController();
		IapController.Instance.OnPaymentInitialized += x => OnSpecialOffersGardenLoaded();
	}

	partial void OnSpecialOffersGardenLoaded()
	{
		if (IsLocationState && IapController.Instance.IsInitialized() && UIMainController.HasInstance)
		{
			SpecialOffers.UpdateSpecialOfferNotificationOnDefaultLocation();
		}
	}

	partial void UpdateSpecialOffers()
	{
		SpecialOffers.UpdateTimedOffers();
	}
}
