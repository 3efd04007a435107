/*
 * GameController's part for the special offers: the offers' controller, made at the start; it asks the
 * game server for the special offers and then starts the store.
 */
public partial class GameController
{
	public SpecialOffersController SpecialOffers { get; private set; }

	partial void CreateSpecialOffersParts()
	{
		SpecialOffers = new SpecialOffersController();
	}
}
