/*
 * Holds string and number constants for settings locations, scene names, save serializer versions
 * and a few game values. Many settings appear in two forms: a bare name such as GameSettings, with
 * no folder or extension, and for some a full project path under Assets/Resources that ends in
 * .asset or .txt and has a _BUNDLES suffix. Each form is a separate constant, so renaming a
 * settings asset means updating both. All members are const, so their values are compiled into
 * callers.
 */
#pragma warning disable 0649
public static class GameConstants
{
	public const string PATH_TO_CURRENCY_SETTINGS            = "CurrencySettings";
	public const string PATH_TO_GENERAL_SETTINGS             = "GeneralSettings";
	public const string PATH_TO_GAME_SETTINGS                = "GameSettings";
	/// <summary>
	/// Full path form of the game settings; the bare name above has neither folder nor extension.
	/// </summary>
	public const string PATH_TO_GAME_SETTINGS_BUNDLES        = "Assets/Resources/GameSettings.asset";
	public const string PATH_TO_ANIMATION_SETTINGS           = "AnimationSettings";
	public const string PATH_TO_ANALYTICS_SETTINGS           = "AnalyticsSettings";
	public const string PATH_TO_ANALYTICS_SETTINGS_BUNDLES   = "Assets/Resources/AnalyticsSettings.asset";
	public const string PATH_TO_STORE_PRODUCTS               = "StoreProductsData";
	/// <summary>
	/// Store products, like special offers, are text files, while the other full paths point to
	/// .asset files.
	/// </summary>
	public const string PATH_TO_STORE_PRODUCTS_BUNDLES       = "Assets/Resources/StoreProductsData.txt";
	/// <summary>
	/// Special offers have only this full path form; no bare name is defined for them.
	/// </summary>
	public const string PATH_TO_SPECIAL_OFFERS_BUNDLES       = "Assets/Resources/SpecialOffers.txt";
	public const string PATH_TO_LOCATION_ASSET_BUNDLES_SETTINGS = "LocationAssetBundlesSettings";
	public const string PATH_TO_ADS_PROVIDER_CONTEXT         = "AdvertisingProviderContext";
	public const string PATH_TO_ADS_SETTINGS                 = "AdsSettings";
	public const string PATH_TO_ADS_SETTINGS_BUNDLES         = "Assets/Resources/AdsSettings.asset";
	public const string PATH_TO_FUE_SETTINGS                 = "FUESettings";
	public const string PATH_TO_ROULETTE_SETTINGS            = "RouletteSettings";
	public const string PATH_TO_ROULETTE_ITEMS_COLLECTION    = "RouletteItemsCollection";
	public const string PATH_TO_REMINDER_LOCAL_SETTINGS      = "RemindersLocalSettings";
	public const string PATH_TO_REMINDER_LOCAL_SETTINGS_BUNDLES = "Assets/Resources/RemindersLocalSettings.asset";
	public const string PATH_TO_USER_FEEDBACK_SETTINGS       = "UserFeedbackSettings";
	public const string PATH_TO_USER_FEEDBACK_SETTINGS_BUNDLES  = "Assets/Resources/UserFeedbackSettings.asset";
	/// <summary>
	/// The streaming assets list has only a full path and no _BUNDLES suffix.
	/// </summary>
	public const string PATH_TO_STREAMING_ASSETS_LIST        = "Assets/Resources/StreamingAssetsBundleList.asset";
	public const string PATH_TO_TOURNAMENT_SETTINGS          = "TournamentSettings";
	public const string PATH_TO_SCENE_SETTINGS               = "SceneSettings";
	public const string PATH_TO_SCENE_SETTINGS_BUNDLES       = "Assets/Resources/SceneSettings.asset";
	public const string PATH_TO_JOURNAL_SETTINGS             = "JournalSettings";
	public const string PATH_TO_BUNDLES_LOAD_SETTINGS        = "BundlesLoadSettings";
	public const string PATH_TO_ADDITIONAL_PRODUCTS_DATA     = "AdditionalStoreProductsData";
	public const string PATH_TO_IAP_SETTINGS                 = "IAPSettings";
	/// <summary>
	/// The Match3 module settings path lies outside Assets/Resources, unlike the other full paths.
	/// </summary>
	public const string PATH_TO_MATCH3_MODULE_SETTINGS       = "Assets/Match3Module/SO/Match3ModuleSettings.asset";
	public const string PATH_TO_LIVES_ART_DATABASE           = "LivesArtDatabase";
	public const string PATH_TO_INITIAL_BUNDLES_TASKS_SETTINGS = "InitialBundlesTasksSettings";

	public const int DEFAULT_LIFE_COUNT = 5;
	/// <summary>
	/// Two separate serializer versions are kept, 3 for the _X one and 2 for the plain one, so
	/// raising one leaves the other as it is.
	/// </summary>
	public const int CURRENT_SAVE_SERIALIZER_VERSION_X = 3;
	public const int CURRENT_SAVE_SERIALIZER_VERSION = 2;

	public const string START_SCENE = "GameStart";
	public const string MENU_SCENE = "MenuScene";
	public const string GARDEN_SCENE = "GardenScene";
	/// <summary>
	/// The demo and the regular Match3 scenes are separate names and so separate scenes.
	/// </summary>
	public const string DEMO_MATCH3_SCENE = "DemoMatch3";
	public const string MATCH3_SCENE = "Match3Scene";

	public const string TRAINING_CHAPTER_NAME = "training";
	/// <summary>
	/// This trigger is upper case, while the training chapter name is lower case; an exact,
	/// case-sensitive comparison must match each as written.
	/// </summary>
	public const string QUEST_NEXT_DAY_TRIGGER = "NEXTDAY";
    /// <summary>
    /// The main character's name is a plain literal here, not a localization key.
    /// </summary>
    public const string MAIN_CHARACTER_NAME = "Alice";
}
