/*
 * A special offer made of several packs (mini packs), each sold on its own: the bank shows its packs
 * in one popup (UICombinedSpecialOfferPopup) and the store sells each store pack as a product.
 */
public abstract class CombinedSpecialOffer : SpecialOffer
{
	public SpecialOfferMiniPack[] miniPacks = new SpecialOfferMiniPack[0];
}
