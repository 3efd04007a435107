/*
 * Builds the list of gold offer product controllers.
 */
using System.Collections.Generic;
using GoldOffers;

public interface IGoldOfferViewBuilder
{
	List<GoldOfferProductController> Construct ();
}
