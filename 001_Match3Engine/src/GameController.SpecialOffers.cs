/*
 * GameController's part for the special offers: the offers' controller, made at the start; it asks the
 * game server for the special offers and then starts the store. Once the store has started, and as the
 * garden loads, the garden shows the offer due (its popup in the garden's queue, the main window's sale
 * notification); each frame the timed offers are checked for their end. The offers' manager (the asset
 * `_offerManager`: the server's offers and segments, `GameManager.Managers.OfferManagerGetter`) starts once
 * the store has, so that its answer does not start the store before the special offers' products are in.
 */
public partial class GameController
{
	public SpecialOffersController SpecialOffers { get; private set; }

	[UnityEngine.SerializeField]
	private OfferManagerImpl _offerManager;

	public IOfferManager OfferManagerGetter
	{
		get { return _offerManager; }
	}

	partial void CreateSpecialOffersParts()
	{
		SpecialOffers = new SpecialOffersController();
		IapController.Instance.OnPaymentInitialized += x => OnSpecialOffersGardenLoaded();
		IapController.Instance.OnPaymentInitialized += x => _offerManager.Init();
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
