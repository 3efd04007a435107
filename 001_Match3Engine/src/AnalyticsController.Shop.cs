/*
 * AnalyticsController's event of a garden customisation bought or received: the lot, its kind
 * (buildings, animals, skins), where it came from and the coins spent on it.
 */
public partial class AnalyticsController
{
	public void TrackCustomizeLocation(ShopElement shopElement, SourceParameters sourceParams, int coinsSpent = 0)
	{
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_ITEM_ID, shopElement.Id);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_CUSTOM_TYPE, GetCustomizationType(shopElement.shopElementType));
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_SOURCE_ID, sourceParams.sourceId);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_SOURCE_TYPE_ID_LOWERCASE, sourceParams.sourceTypeId);
		_sender.AddParam(AnalyticsConstants.DTD_PARAM_COINS_SPENT_CONVERTED, coinsSpent);
		AddLevel();
		_sender.Send(AnalyticsConstants.DTD_EVENT_CUSTOMIZE_LOCATION);
	}

	private static string GetCustomizationType(ShopElementType type)
	{
		switch (type)
		{
			case ShopElementType.Building:
			case ShopElementType.BuildingSkin:
				return AnalyticsConstants.DTD_VALUE_CUSTOMIZATION_TYPE_BUILDINGS;
			case ShopElementType.Pet:
				return AnalyticsConstants.DTD_VALUE_CUSTOMIZATION_TYPE_ANIMALS;
			default:
				return AnalyticsConstants.DTD_VALUE_CUSTOMIZATION_TYPE_SKINS;
		}
	}
}
