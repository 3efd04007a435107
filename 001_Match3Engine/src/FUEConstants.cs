/// <summary>
/// Collects string ids for tutorial steps, so code names them by constant instead of by literal.
/// The values follow no single pattern: most start with dc_, but the garden id is upper case, the
/// roulette id is a short code, and the infinite lives, rating and locations map ids have no
/// prefix. An id therefore has to be copied exactly and cannot be built from its constant's name.
/// </summary>
public static class FUEConstants
{
	public const string FUE_DC_CRAFT               = "dc_craft";
	public const string DC_GARDEN                  = "DCH_GRD_WAT";
	public const string FUE_SHOP_ENABLE            = "dc_shop";
	/// <summary>
	/// The first-buy step uses the shop value with a _step3 suffix.
	/// </summary>
	public const string FUE_SHOP_FIRSTBUY          = "dc_shop_step3";
	public const string FUE_LEVEL_WITHSTARS        = "dc_levelStar";
	public const string FUE_QUEST_BY_COINS         = "dc_quest_by_coins";
	public const string FUE_QUEST_BY_FRENDIES      = "dc_quest_by_frendies";
	public const string FUE_FRENDIES               = "dc_frendies";
	public const string FUE_FRENDIES_PART2         = "dc_frendies_part2";
	public const string FUE_DAILY_BONUS            = "dc_daily_bonus";
	public const string FUE_INFINITE_LIVES         = "infinite_lives";
	public const string FUE_INFINITE_LIVES_INBOX   = "infinite_lives_inbox";
	public const string FUE_OUT_OF_MOVES           = "dc_out_of_moves";
	public const string FUE_OUT_OF_MOVES_SUBSCRIPTIONS = "dc_out_of_moves_subscriptions";
	/// <summary>
	/// Unlike the other values, this is a short code rather than a descriptive key.
	/// </summary>
	public const string FUE_ROULETTE_ID            = "r1";
	public const string FUE_COMPLETED_LEVEL_WINDOW = "dc_level_completed";
	public const string FUE_APPEAR                 = "dc_appear";
	public const string FUE_ENTER_MATCH3           = "dc_enter_match3";
	public const string FUE_CHEST                  = "dc_chest";
	public const string FUE_CHEST_CLOSE            = "dc_chest_close";
	public const string FUE_DOG_FEED               = "dc_dog_feed";
	public const string FUE_WIN                    = "dc_win";
	public const string FUE_DOG_WIN                = "dc_dog_win";
	public const string FUE_INTERIOR_ICON          = "dc_inter_icon";
	public const string FUE_INTERIOR_ICON2         = "dc_inter_icon_part2";
	public const string FUE_RATING_STATISTICS      = "rating_statistics";
	public const string FUE_SUBSCRIPTIONS = "dc_subscriptions";

	/// <summary>
	/// The two locations map steps share one prefix and differ only in the trailing number.
	/// </summary>
	public const string FUE_OPEN_LOCATIONS_MAP_PART1 = "locations_map_1";
	public const string FUE_OPEN_LOCATIONS_MAP_PART2 = "locations_map_2";
}

/// <summary>
/// Declares only None, so any other FUELocations value can only come from casting a number.
/// </summary>
public enum FUELocations
{
	None,	
}

/// <summary>
/// Default is 0, so an unset FUEType reads as Default rather than Bubble.
/// </summary>
public enum FUEType
{
	Default,
	Bubble
}
